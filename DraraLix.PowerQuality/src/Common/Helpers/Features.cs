/*
 * Names features with explicit integer codes in three groups: 1 to 3, 10 to 14 and 20 to 22.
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
