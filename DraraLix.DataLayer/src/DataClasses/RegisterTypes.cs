namespace DraraLix.DataLayer.DataClasses
{
    #region Enumerations

    /// <summary>
    /// InputRegister = 3 and HoldingRegister = 4 line up with the Modbus read function codes 4 and
    /// 3 only by name, not by number; the values are this program's own codes.
    /// </summary>
    public enum RegisterTypes
    {
        Coil = 0,
        InputRegister = 3,
        HoldingRegister = 4,
        /// <summary>
        /// The variants add 10, 20 and 30 to HoldingRegister (4), giving 14, 24 and 34.
        /// </summary>
        HoldingRegisterSingleBit = 14,
        SingleHoldingRegister = 24,
        SingleHoldingRegisterSingleBit = 34,
        // An OPC item value; OPC has no Modbus register number.
        OpcValue = 99
    }

    #endregion
}
