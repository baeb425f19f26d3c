/*
 * Turns a false condition into an ApplicationException carrying the given message, so a caller can
 * state a rule in one line.
 */
using System;

namespace Common.BaseService
{
	/// <summary>
	/// 断言：条件不成立时抛出带有该消息的异常
	/// </summary>
	public class ApplicationAssert
	{
		public static void CheckCondition(bool condition, String message, int lineNumber)
		{
			if (!condition)
				throw new ApplicationException(message);
		}
	}
}
