// Stand-in for FastReport .NET's FastReport.TextObject: a report's text object, by name.
namespace FastReport
{
    public class TextObject
    {
        public string Name { get; set; }

        public string Text { get; set; }
    }
}
