/*
 * Reads two appSettings values: EnableSsl is true only for the text true in any letter case and
 * false when the key is missing, and the title defaults to empty.
 */
using System;
using Common.Utility;

namespace Common.BaseService
{
	/// <summary>
	/// 应用程序配置（配置文件 appSettings）
	/// </summary>
	public class ApplicationConfiguration
	{
		public static bool EnableSsl
		{
			get { return ConfigUtil.GetValue("EnableSsl", "false").ToLower() == "true"; }
		}

		public static String TitleStringForWebPane
		{
			get { return ConfigUtil.GetValue("TitleStringForWebPane", ""); }
		}
	}
}
