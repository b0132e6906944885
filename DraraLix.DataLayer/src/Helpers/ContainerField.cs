/*
 * Field identifiers for a PQDIF container record, covering descriptive, contact, compression and
 * save-history fields, from 1 to 32.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum ContainerField
    {
        Unknown = 0,
        Address1 = 1,
        Address2 = 2,
        Application = 3,
        Author = 4,
        City = 5,
        Comments = 6,
        CompressionAlgorithmId = 7,
        CompressionChecksum = 8,
        CompressionStyleId = 9,
        Copyright = 10,
        Country = 11,
        Created = 12,
        Email = 13,
        Filename = 14,
        Keywords = 15,
        Language = 16,
        LastSavedBy = 17,
        LastSaved = 18,
        Name = 19,
        Notes = 20,
        Owner = 21,
        FaxNumber = 22,
        PhoneNumber = 23,
        PostalCode = 24,
        Security = 25,
        State = 26,
        /// <summary>
        /// No member takes 27, since State is 26 and Subject is 28, so a cast of 27 gives an
        /// unnamed value.
        /// </summary>
        Subject = 28,
        TimesSaved = 29,
        Title = 30,
        Trademarks = 31,
        VersionInfo = 32
    }
}
