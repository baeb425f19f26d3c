/*
 * Keeps one pending error code per business object. SetError records it, and either getter reads
 * it and resets it to 0, so a second read right after reports nothing.
 */
using Common.BaseService;

namespace Common.Business
{
    /// <summary>
    /// 所有业务规则类的基类
    /// </summary>
    public class BaseBO
    {
        private int errorCode;

        public BaseBO()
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
            // Zero means no error, so null comes back without consulting ExceptionHandler; a
            // nonzero code is turned into ErrorInfo and cleared.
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
            int tmpLastError = this.errorCode;
            this.errorCode = 0;
            return tmpLastError;
        }

    }
}
