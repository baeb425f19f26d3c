namespace Common.Business
{
	/// <summary>
	/// Values are compared by their numbers, so their order sets which levels are higher.
	/// </summary>
	public enum PrivilegeOwnerType
	{
		/// <summary>
		/// 群组
		/// </summary>
		Group = 1,
		/// <summary>
		/// 用户
		/// </summary>
		User = 2,
	
		/// <summary>
		/// 机构
		/// </summary>
		OrganizeUnit = 5
		
	}
}
