/*
 * Declares numbered feature identifiers whose explicit values leave gaps (4–9, 15–19).
 */
namespace DraraLix.Common.Helpers
{
	internal enum Features
	{
		ClientLicense = 1,
		ServiceLicense = 2,
		ScadaRuntimeLicense = 3,
		EnergyManagement = 10,
		PowerQuality = 11,
		Scada = 12,
		LoadControl = 13,
		RcmAndIso = 14,
		AutoRecovery = 20,
		Actions = 21,
		VirtualChannels = 22
	}
}
