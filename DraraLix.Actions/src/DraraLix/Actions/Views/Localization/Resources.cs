namespace DraraLix.Resources.Localization
{
    /// <summary>
    /// Texts of the Modbus RTU line editor. Each list of the editor takes its texts as keys, so
    /// they differ from one another.
    /// </summary>
    internal static class Resources
    {
        internal const string Action_Register_Input_Status_16_bits = "Input status (16 bits)";
        internal const string Action_Register_Input_Registers_32_bis = "Input registers (32 bits)";
        internal const string Action_Register_Holding_Registers_16_bits = "Holding registers (16 bits)";
        internal const string Action_Register_Holding_Registers_32_bits = "Holding registers (32 bits)";
        /// <summary>
        /// A coil holds a single bit, so no 16 or 32-bit choice goes with it.
        /// </summary>
        internal const string Action_Register_Coil_Data_1_bit = "Coil data (1 bit)";
        internal const string Action_Bits_16_bits = "16 bits";
        internal const string Action_Bits_32_bits = "32 bits";
        /// <summary>
        /// Numbered 0 to 15, one entry per bit of a 16-bit register; the Modbus TCP editor counts 1
        /// to 16.
        /// </summary>
        internal const string Shared_Bit_0 = "Bit 0";
        internal const string Shared_Bit_1 = "Bit 1";
        internal const string Shared_Bit_2 = "Bit 2";
        internal const string Shared_Bit_3 = "Bit 3";
        internal const string Shared_Bit_4 = "Bit 4";
        internal const string Shared_Bit_5 = "Bit 5";
        internal const string Shared_Bit_6 = "Bit 6";
        internal const string Shared_Bit_7 = "Bit 7";
        internal const string Shared_Bit_8 = "Bit 8";
        internal const string Shared_Bit_9 = "Bit 9";
        internal const string Shared_Bit_10 = "Bit 10";
        internal const string Shared_Bit_11 = "Bit 11";
        internal const string Shared_Bit_12 = "Bit 12";
        internal const string Shared_Bit_13 = "Bit 13";
        internal const string Shared_Bit_14 = "Bit 14";
        internal const string Shared_Bit_15 = "Bit 15";
        /// <summary>
        /// A, B, C and D are the four bytes of a 32-bit value in two words; BA swaps the first
        /// word's bytes, DC the second's.
        /// </summary>
        internal const string Byte_Order_AB_CD = "AB CD";
        internal const string Byte_Order_BA_CD = "BA CD";
        internal const string Byte_Order_AB_DC = "AB DC";
        internal const string Byte_Order_BA_DC = "BA DC";
        internal const string Shared_Select = "Select";
        internal const string Tooltips_Select_a_value = "Select a value";
    }
}
