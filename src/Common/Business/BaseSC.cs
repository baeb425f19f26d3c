using System.EnterpriseServices;
using Common.BaseService;

namespace Common.Business
{
	/// <summary>
	/// BaseSC 的摘要说明。
	/// </summary>
	public class BaseSC : ServicedComponent
	{
		/// <summary>
		/// Same single-read error slot as BaseBO, kept here because this class derives from
		/// ServicedComponent.
		/// </summary>
		private int errorCode;

		public BaseSC()
		{
		}

		/// <summary>
		/// 设置本次操作的错误信息，用以显示给客户
		/// </summary>
		/// <param name="errorCode"></param>
		public void SetError(int errorCode)
		{
			this.errorCode = errorCode;
		}

		/// <summary>
		/// 获取最近一次操作的错误信息
		/// </summary>
		/// <returns></returns>
		public ErrorInfo GetLastError()
		{
			// Returns the error once and clears it, so later calls return null.
			if (this.errorCode != 0)
			{
				ErrorInfo errorInfo = ExceptionHandler.GetError(errorCode);
				this.errorCode = 0;

				return errorInfo;
			}

			return null;
		}	
        
		/// <summary>
		/// 获取最近一次操作的错误代码
		/// </summary>
		/// <returns></returns>
		public int GetLastErrorCode()
		{
			// Clears the code when it is read, whatever its value.
			int tmpLastError = this.errorCode;
			this.errorCode = 0;
			return tmpLastError;
		}

	}
}
