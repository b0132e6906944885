/*
 * Field identifiers for a custom source's instrument details.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum CustomerSourceInfoField
    {
        Unknown = 0,
        InstrumentModelName = 1,
        InstrumentModelNumber = 2,
        InstrumentTypeId = 3,
    }
}
