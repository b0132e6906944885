/*
 * Database back ends; MsSql is 0 and so is the default.
 */
namespace DraraLix.DataLayer.EfClasses
{
	#region Enumerations

	public enum DatabaseType
	{
		MsSql = 0,
		MySql = 1,
		Oracle = 2,
		Effort = 3,
		SqlCe = 4
	}

	#endregion
}
