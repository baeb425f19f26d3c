/*
 * Joins the caller's COM+ transaction, starting one when none exists.
 */
using System.EnterpriseServices;
using Common.BaseService;

namespace Common.Business
{
	//规则控制对象需要提供一系列程序块连接而成的事务处理
	[Transaction(TransactionOption.Required)]
	public class BaseCtrl : BaseSC
	{
		public BaseCtrl()
		{
		}
	}
}
