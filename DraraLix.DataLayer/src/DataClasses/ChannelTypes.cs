/*
 * Numbers the kinds of channel a device can have: kinds 0 to 4 are plain value types, and the
 * larger numbers are tariff registers whose value encodes what they hold.
 */
namespace DraraLix.DataLayer.DataClasses
{
	#region Enumerations

	public enum ChannelTypes
    {
        None = 0,
        InstantaneousValue = 1,
        CounterValue = 2,
        StatusValue = 3,
        UnitFactorRegister = 4,
        /// <summary>
        /// For the tariff kinds the hundreds digit picks P, Q or S (1, 2, 3), and the last two
        /// digits 21 to 24 pick incoming high, incoming low, outgoing high and outgoing low, so 223
        /// is QOutgoingHighTariff.
        /// </summary>
        PIncomingHighTariff = 121,
        PIncomingLowTariff = 122,
        POutgoingHighTariff = 123,
        POutgoingLowTariff = 124,
        QIncomingHighTariff = 221,
        QIncomingLowTariff = 222,
        QOutgoingHighTariff = 223,
        QOutgoingLowTariff = 224,
        SIncomingHighTariff = 321,
        SIncomingLowTariff = 322,
        SOutgoingHighTariff = 323,
        SOutgoingLowTariff = 324,
        /// <summary>
        /// Each _0_Filter kind is its plain tariff kind plus 1000, for example 1121 = 121 + 1000.
        /// </summary>
        PIncomingHighTariff_0_Filter = 1121,
        PIncomingLowTariff_0_Filter = 1122,
        POutgoingHighTariff_0_Filter = 1123,
        POutgoingLowTariff_0_Filter = 1124,
        QIncomingHighTariff_0_Filter = 1221,
        QIncomingLowTariff_0_Filter = 1222,
        QOutgoingHighTariff_0_Filter = 1223,
        QOutgoingLowTariff_0_Filter = 1224,
        SIncomingHighTariff_0_Filter = 1321,
        SIncomingLowTariff_0_Filter = 1322,
        SOutgoingHighTariff_0_Filter = 1323,
        SOutgoingLowTariff_0_Filter = 1324
    }

    #endregion    
}
