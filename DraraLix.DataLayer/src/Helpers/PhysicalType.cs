/*
 * Physical data types grouped by tens: booleans, characters, signed and unsigned integers, real
 * and complex values, timestamp and GUID.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum PhysicalType
    {
        /// <summary>
        /// The digit in a name is not its value, for example Boolean4 is 3.
        /// </summary>
        Boolean1 = 1,
        Boolean2 = 2,
        Boolean4 = 3,
        Char1 = 10,
        Char2 = 11,
        Integer1 = 20,
        Integer2 = 21,
        Integer4 = 22,
        UInteger1 = 30,
        UInteger2 = 31,
        UInteger4 = 32,
        Real4 = 40,
        Real8 = 41,
        Complex8 = 42,
        Complex16 = 43,
        Timestamp = 50,
        Guid = 60,
    }
}
