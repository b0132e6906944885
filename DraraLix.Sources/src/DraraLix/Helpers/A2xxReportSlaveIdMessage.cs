namespace DraraLix.Helpers
{
	/// <summary>
	/// The Report Slave ID request (function 17) sent to the A-2-55, A-2-57 and A-2-59 meters; they answer it
	/// with their type as text (A2xxReportSlaveIdResponse).
	/// </summary>
	public class A2xxReportSlaveIdMessage : ReportSlaveIdMessage
	{
		public A2xxReportSlaveIdMessage(byte slaveAddress) : base(slaveAddress)
		{
		}
	}
}
