/*
 * Reads an appSettings value, giving the default only when the key is absent; a key set to an
 * empty string returns the empty string.
 */
using System;
using System.Configuration;

namespace Common.Utility
{
	public class ConfigUtil
	{
		/// <summary>
		/// 配置文件 appSettings 中的值，没有时返回默认值
		/// </summary>
		public static String GetValue(String key, String defaultValue)
		{
			String value = ConfigurationManager.AppSettings[key];
			return value == null ? defaultValue : value;
		}
	}
}
