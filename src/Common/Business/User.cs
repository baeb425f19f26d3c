using System;

namespace Common.Business
{
	/// <summary>
	/// 用户信息内容，这是用户管理模块中，用户信息的具体结构
	/// </summary>
	public class User
	{
		/// <summary>
		/// 用户编号
		/// </summary>
		public string UserID;
		/// <summary>
		/// 用户名
		/// </summary>
		public string UserName;
		/// <summary>
		/// 用户口令
		/// </summary>
		public string Password;
		/// <summary>
		/// 用户类型
		///	1 系统管理员
		///	2 单位管理员
		///	3 教师
		///	4 学生
		/// </summary>
		public int UserType;
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime CreateTime;
		/// <summary>
		/// 注销标记
		/// 0 -- 否
		/// 1 -- 是
		/// </summary>
		public string IsCancel;

		/// <summary>
		/// Compared as an integer against a required PrivilegeOwnerType, so a larger value passes
		/// more checks.
		/// </summary>
		public PrivilegeOwnerType OwnerType;

		public User()
		{
			this.UserID = "";
			this.UserName = "";
			this.UserType = -1;
			this.Password = "";
			// UserType -1 matches none of the listed types, marking a record not yet filled.
			this.CreateTime = DateTime.Parse("1900-1-1");
		}
	}
}
