/*
 * Numbers features in groups from 1, 10 and 20, with explicit values so reordering keeps them;
 * having no access modifier, the enum is internal to this assembly.
 */
using System.Collections.Concurrent;
using System.Windows;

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
