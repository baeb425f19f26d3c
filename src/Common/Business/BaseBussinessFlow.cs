/*
 * Serviced components built on this base run each call in a new COM+ transaction.
 */
using System.EnterpriseServices;

namespace Common.Business
{
	//业务逻辑对象只提供一个程序块内的事务处理
	[Transaction(TransactionOption.RequiresNew)]
	public class BaseBussinessFlow : BaseSC
	{
		public BaseBussinessFlow()
		{
		}
	}
}
