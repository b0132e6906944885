/*
 * Lists licensable features in groups: licences 1 to 3, modules 10 to 14, extra functions 20 to
 * 22. It has no access modifier, so it is internal.
 */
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
