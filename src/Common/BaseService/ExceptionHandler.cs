/*
 * Turns an error code into an ErrorInfo from the appSettings entry named Error plus the code; a
 * missing entry gives an unknown-error text with the code and an empty link.
 */
using System;
using Common.Utility;

namespace Common.BaseService
{
	/// <summary>
	/// 错误代码表，配置文件 appSettings 中每个代码一项：
	/// &lt;add key="Error1001" value="描述|帮助连接" /&gt;
	/// </summary>
	public class ExceptionHandler
	{
		public static ErrorInfo GetError(int errorCode)
		{
			String entry = ConfigUtil.GetValue("Error" + errorCode, null);
			if (entry == null)
				return new ErrorInfo("未知错误：" + errorCode, "");

			// For Record not found|help/1001.htm the two parts are description and link; a value
			// without a bar gets an empty link, and parts past the second are ignored.
			String[] parts = entry.Split('|');
			return new ErrorInfo(parts[0], parts.Length > 1 ? parts[1] : "");
		}
	}
}
