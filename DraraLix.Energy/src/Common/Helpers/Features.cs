/*
 * Feature identifiers with explicit integer values, in three separate ranges: 1–3, 10–14 and
 * 20–22.
 */
namespace DraraLix.Common.Helpers
{
   /// <summary>
   /// No member has the value 0, so default(Features) matches no named feature.
   /// </summary>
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
      VirtualChannels = 22,
   }
}
