/*
 * Lists connection test outcomes; Failed is zero, so it is the default value.
 */
namespace DraraLix.Helpers
{
	public enum TestConnectionResult
	{
		Failed = 0,
		IncorrectHostname = 1,
		IncorrectSlaveId = 2,
		IncorrectModel = 3,
		Ok = 4
	}
}
