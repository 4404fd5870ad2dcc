namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// User roles, stored in TT_Users.RoleID. Admin and Manager name the administrator, Employee
	/// the plain user.
	/// </summary>
	public enum Roles
	{
		None = 0,
		Administrator = 1,
		User = 2,
		Admin = Administrator,
		Manager = Administrator,
		Employee = User,
		SystemManager = Administrator,
		SystemAdministrator = Administrator
	}
}
