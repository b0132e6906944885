namespace DraraLix.Licensing
{
    /// <summary>
    /// Licence levels, rising with what the licence allows; the SCADA designer offers push
    /// buttons and toggle switches from EntryLevelLicense2 upward.
    /// </summary>
    public enum LicenseType
    {
        None = 0,
        EntryLevelLicense1 = 1,
        EntryLevelLicense2 = 2
    }
}
