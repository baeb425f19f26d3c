/*
 * Holds the description and help link shown to a user for one error, as ExceptionHandler builds it
 * from an appSettings entry.
 */
using System;

namespace Common.BaseService
{
	/// <summary>
	/// 错误信息：显示给客户的描述和帮助连接
	/// </summary>
	public class ErrorInfo
	{
		public String ErrorDescription;
		public String HelpLink;

		public ErrorInfo(String errorDescription, String helpLink)
		{
			this.ErrorDescription = errorDescription;
			this.HelpLink = helpLink;
		}
	}
}
