/*
 * String helpers: IsNull treats null, empty and all-whitespace text alike, and GetDay writes dates
 * without zero padding, so 5 March 2024 with - gives 2024-3-5.
 */
using System;

namespace Common.Utility
{
	public class SysUtil
	{
		/// <summary>
		/// 字符串为null或只有空白
		/// </summary>
		public static bool IsNull(String value)
		{
			return value == null || value.Trim() == "";
		}

		/// <summary>
		/// 年、月、日以分隔符连接，如 2024-3-15
		/// </summary>
		public static String GetDay(DateTime date, String separator)
		{
			return date.Year + separator + date.Month + separator + date.Day;
		}
	}
}
