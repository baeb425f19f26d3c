/*
 * Exposes the configured pane title as the caption BaseForm uses for its message boxes.
 */
using Common.BaseService;

namespace Common.Business
{
	/// <summary>
	/// BasicConstant 的摘要说明。
	/// </summary>

	public class BasicConstant
	{
		public static string MsgBoxCaption = ApplicationConfiguration.TitleStringForWebPane;

		public BasicConstant()
		{
		}
	}
}
