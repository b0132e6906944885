// Stand-in for FastReport .NET's FastReport.Export.Email.EmailSettings: the preview's e-mail account.
namespace FastReport.Export.Email
{
    public class EmailSettings
    {
        public string Address { get; set; }

        public string Host { get; set; }

        public string MessageTemplate { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }
    }
}
