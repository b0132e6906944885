/*
 * Field identifiers for a PQDIF data source record, numbered 1 to 13.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum DataSourceField
    {
        Unknown = 0,
        ChannelDefinitions = 1,
        Coordinates = 2,
        CustomSource = 3,
        TypeId = 4,
        Effective = 5,
        EquipmentId = 6,
        Location = 7,
        Name = 8,
        Owner = 9,
        SerialNumber = 10,
        TimeZone = 11,
        VendorId = 12,
        Version = 13
    }
}
