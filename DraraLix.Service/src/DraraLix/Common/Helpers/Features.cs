/*
 * Groups feature identifiers into numbered blocks that start at 1, 10 and 20.
 */
namespace DraraLix.Common.Helpers
{
	internal enum Features
	{
		ClientLicense = 1,
		ServiceLicense,
		ScadaRuntimeLicense,
		EnergyManagement = 10,
		/// <summary>
		/// Implicitly 11, since members without a value count up from EnergyManagement.
		/// </summary>
		PowerQuality,
		Scada,
		LoadControl,
		RcmAndIso,
		AutoRecovery = 20,
		Actions,
		VirtualChannels
	}
}
