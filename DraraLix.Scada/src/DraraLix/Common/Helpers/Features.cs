/*
 * Gives fixed integer values to feature names in three ranges, starting at 1, 10 and 20.
 */
using DraraLix.Common.Interfaces;

namespace DraraLix.Common.Helpers
{
    enum Features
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
