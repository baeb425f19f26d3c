/*
 * Tells the service host that the current Windows user is still active by requesting /UserRenewal
 * with the escaped user name. The reply body is discarded, and WebClient throws a WebException
 * when the host cannot be reached.
 */
using System;
using System.Net;

namespace XmlForm.DataAccessProxy
{
	/// <summary>
	/// 服务主机上的用户
	/// </summary>
	public class User
	{
		public User()
		{
		}

		/// <summary>
		/// 通知服务主机本用户仍在使用；主机未回答OK时抛出异常
		/// </summary>
		public void UserRenewal(string HostName)
		{
			using (WebClient client = new WebClient())
			{
				client.DownloadString("http://" + HostName + "/UserRenewal?user=" + Uri.EscapeDataString(Environment.UserName));
			}
		}
	}
}
