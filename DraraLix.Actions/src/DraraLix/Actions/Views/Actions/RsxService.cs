namespace DraraLix.Resources.Classes
{
    /// <summary>
    /// Texts of the actions screen and its Modbus TCP line editor. Each list takes its texts as
    /// keys, so they differ from one another.
    /// </summary>
    internal static class RsxService
    {
        internal static class Resources
        {
            internal static class Actions_Actions_Modbus_AddressTypes
            {
                /// <summary>
                /// Bit and InputBit repeat the texts of RegisterTypes below; texts need to differ
                /// only within one list.
                /// </summary>
                internal const string Bit = "Bit";
                internal const string DWord = "Double word";
                internal const string InputBit = "Input bit";
            }

            internal static class Actions_Actions_Modbus_RegisterTypes
            {
                internal const string Bit = "Bit";
                internal const string Word = "Word";
                internal const string InputBit = "Input bit";
                internal const string InputWord = "Input word";
                internal const string Register = "Register";
            }

            internal static class Actions_Actions_Modbus_Register
            {
                /// <summary>
                /// A Modbus register is 16 bits, so a 32-bit value spans two registers.
                /// </summary>
                internal const string Register_16 = "16 bits";
                internal const string Register_32 = "32 bits";
            }

            internal static class Actions_Actions_Modbus_RegisterBits
            {
                /// <summary>
                /// Numbered 1 to 16, one entry per bit of a 16-bit register; the Modbus RTU
                /// editor's bit list counts 0 to 15 instead.
                /// </summary>
                internal const string Bit_1 = "Bit 1";
                internal const string Bit_2 = "Bit 2";
                internal const string Bit_3 = "Bit 3";
                internal const string Bit_4 = "Bit 4";
                internal const string Bit_5 = "Bit 5";
                internal const string Bit_6 = "Bit 6";
                internal const string Bit_7 = "Bit 7";
                internal const string Bit_8 = "Bit 8";
                internal const string Bit_9 = "Bit 9";
                internal const string Bit_10 = "Bit 10";
                internal const string Bit_11 = "Bit 11";
                internal const string Bit_12 = "Bit 12";
                internal const string Bit_13 = "Bit 13";
                internal const string Bit_14 = "Bit 14";
                internal const string Bit_15 = "Bit 15";
                internal const string Bit_16 = "Bit 16";
            }

            internal static class Actions_Actions_Modbus_ByteOrder
            {
                /// <summary>
                /// Four entries whose texts all differ, as this list uses its texts as keys.
                /// </summary>
                internal const string ByteOrder_LO_HI = "Low - high";
                internal const string ByteOrder_HI_LO = "High - low";
                internal const string ByteOrder_LOLO_HIHI = "Low low - high high";
                internal const string ByteOrder_HIHI_LOLO = "High high - low low";
            }
        }
    }
}
