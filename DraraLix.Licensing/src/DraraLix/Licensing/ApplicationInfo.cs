namespace DraraLix.Licensing
{
    /// <summary>
    /// The licensed application as the licence dialogs show it.
    /// </summary>
    public class ApplicationInfo
    {
        public ApplicationInfo(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
