namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Register types of a Modbus RTU action line, numbered by the Modbus function that reads them.
    /// </summary>
    public enum ModbusMasterRegisterType
    {
        Coil = 1,
        InputStatus = 2,
        HoldingRegisters = 3,
        InputRegisters = 4,
        ReadWrite32HoldRegisters = 23
    }
}
