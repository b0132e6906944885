namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// A user registered under the installation's licence; the client starts only when at least one is.
    /// </summary>
    public class EmployeeLicenceUser
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
