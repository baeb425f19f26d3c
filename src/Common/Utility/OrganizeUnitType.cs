namespace Common.Utility
{
	/// <summary>
	/// 机构类型
	/// </summary>
	public enum OrganizeUnitType
	{
		/// <summary>
		/// 成员行
		/// </summary>
		Member,
		/// <summary>
		/// 总行
		/// </summary>
		Admin
	}
}
