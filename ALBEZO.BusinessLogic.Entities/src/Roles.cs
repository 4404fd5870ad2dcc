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
		SystemAdministrator = Administrator,
		// the role names the modules' and plug-ins' attributes and column settings give
		Supervisor = Administrator, SuperAdmin = Administrator, SystemAdmin = Administrator, SuperUser = Administrator,
		Internal = Administrator, ModuleEasyProjects = Administrator, Admininstrator = Administrator,
		CustomerManager = Administrator, Freelancer = Administrator, TimeTracking = Administrator,
		Normal = User, TimesheetUser = User, MyContractor = User, Operator = User, FreshBooksMember = User, ModuleEasyTime = User
	}
}
