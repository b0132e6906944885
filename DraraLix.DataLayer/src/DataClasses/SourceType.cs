/*
 * Kinds of device data source, with no member at 0: live protocols 1 to 7, PQDIF retrieval 11 to
 * 13, and then 90 and 99.
 */
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.DataClasses
{
	#region Enumerations

	public enum SourceType
	{
		Http = 1,
		ModbusTcp = 2,
		Opc = 3,
		Smartcontrol = 4,
		ModbusRtu = 5,
		Ecl = 6,
		SmartLogger = 7,
		PqdifFtp = 11,
		PqdifHttp = 12,
		PqdifService = 13,
		ExternalDevice = 90,
		VirtualDevice = 99
	}

	#endregion
}
