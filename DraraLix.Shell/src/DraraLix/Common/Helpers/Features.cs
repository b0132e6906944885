/*
 * Assigns fixed integer values to named features in three blocks, 1–3, 10–15 and 20–22, with gaps
 * between them.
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
        JobScheduling = 15,
        AutoRecovery = 20,
        Actions = 21,
        VirtualChannels = 22,
    }
}
