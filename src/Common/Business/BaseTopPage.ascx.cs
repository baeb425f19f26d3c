using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Common.Business
{
	/// <summary>
	/// BaseTopPage 的摘要说明。
	/// </summary>
	public class BaseTopPage : Common.Business.BasePage
	{
		//用户权限
		protected ArrayList rights;
		public BaseTopPage()
		{
			
		}

		/// <summary>
		/// 判断该权限是否存在
		/// </summary>
		/// <param name="functionName">功能名称</param>
		/// <returns>是否存在</returns>
		public bool HaveRight(String functionName)
		{
			// Rights is filled by a subclass; until then every check returns false.
			if (rights == null)
			{
				return false;
			}
			else
			{
				return rights.Contains (functionName);
			}
		}
	}
}
