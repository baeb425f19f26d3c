/*
 * Turns the url query parameter into the path of a static help page and writes that path,
 * HTML-encoded, as the response. For links to Tips.aspx, the text after "Tips=" names the page;
 * for other links, the name is taken from the link's own path.
 */
namespace Common.Business
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Common.Utility;


	/// <summary>
	///		Help 的摘要说明。
	/// </summary>
	public class BaseHelp : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			String url = "";

			url = Request.QueryString["url"];

			TransferToHelp(url);
		}

		/// <summary>
		/// 通过传入的帮助连接转向相应的静态页面
		/// </summary>
		private void TransferToHelp(String url)
		{
			if (SysUtil.IsNull(url))
			{
				Response.Write("对不起，没有找到您想要的帮助！");
				return;
			}
            Char[] spl = new Char[]{'?'};
			String[] helpElements = url.Split(spl);
			String tipLink = "";
			String tipsPageSource = "Tips.aspx";
			bool isHavaTips = false;
			String tipParamsPart;
			String tipParams;

			Int32 start;
			Int32 end;

			if (helpElements.Length > 1 && helpElements[0].EndsWith(tipsPageSource))
			{
				tipParamsPart = "Tips=";

				isHavaTips = true;
				start = helpElements[1].IndexOf(tipParamsPart);

				tipParams = helpElements[1].Substring(start + tipParamsPart.Length);
				
				tipLink = GetFunction(tipParams);
			}

			// Cutting at "//" drops the scheme, so path[0] is the host, and the loop below skips
			// it by starting at 1.
			start = helpElements[0].IndexOf("//");
			String localPath = helpElements[0].Substring(start + 2);
            spl = new Char[]{'/'};
			String[] path = localPath.Split(spl);

			//Help文件所在路径
			String helpLink = "";
			helpLink = ConfigUtil.GetValue("HelpPath", helpLink);

			
			Int32 startIndex;
			if (isHavaTips)
				startIndex = 2;
			else
				startIndex = 3;

			end = Math.Min(startIndex, path.Length);
			for (Int32 i = 1; i < end; i++)
			{
				helpLink = helpLink + "/" + path[i];
			}

			if (!isHavaTips)
			{
				tipLink = path[end - 1];
			}

			helpLink = helpLink + "/" + tipLink + ".htm";
			
			Response.Write(Server.HtmlEncode(helpLink));
		}

		// 提示的帮助页面以功能名命名
		private	String	GetFunction(String	functionName)
		{
			return functionName;
		}
	}
}
