/*
 * Numbers the ways a Modbus value is decoded, grouped by tens: character, signed integers, real,
 * time-based values, unsigned integers, then floating point and date. Single bits and text-only
 * forms come after.
 */
namespace DraraLix.DataLayer.DataClasses
{
	#region Enumerations

	public enum ModbusDataTypes
    {
        Bit = 0,
        Char = 11,
        Int8 = 21,
        /// <summary>
        /// Within a group the last digit grows with width: Int8 21 to Int64 24, and UInt8 51 to
        /// UInt64 54.
        /// </summary>
        Int16 = 22,
        Int32 = 23,
        Int64 = 24,
        Real = 31,
        RealBasedTime = 41,
        IntBasedTime = 42,
        UInt8 = 51,
        UInt16 = 52,
        UInt32 = 53,
        UInt64 = 54,
        Float = 61,
        Double = 62,
        DateTime = 63,
        /// <summary>
        /// SingleBitN is 100 + N, so SingleBit1 is 101 and SingleBit32 is 132. Bit stays 0, which
        /// also makes it the default value.
        /// </summary>
        SingleBit1 = 101,
        SingleBit2 = 102,
        SingleBit3 = 103,
        SingleBit4 = 104,
        SingleBit5 = 105,
        SingleBit6 = 106,
        SingleBit7 = 107,
        SingleBit8 = 108,
        SingleBit9 = 109,
        SingleBit10 = 110,
        SingleBit11 = 111,
        SingleBit12 = 112,
        SingleBit13 = 113,
        SingleBit14 = 114,
        SingleBit15 = 115,
        SingleBit16 = 116,
        SingleBit17 = 117,
        SingleBit18 = 118,
        SingleBit19 = 119,
        SingleBit20 = 120,
        SingleBit21 = 121,
        SingleBit22 = 122,
        SingleBit23 = 123,
        SingleBit24 = 124,
        SingleBit25 = 125,
        SingleBit26 = 126,
        SingleBit27 = 127,
        SingleBit28 = 128,
        SingleBit29 = 129,
        SingleBit30 = 130,
        SingleBit31 = 131,
        SingleBit32 = 132,
        // Values the client shows as text only (the history graph plots 0 and labels the engineered text).
        ENUM_MULT = 201,
        BitMask = 202,
        SwapWords = 203,
        DivBy1000 = 204
    }

    #endregion
}
