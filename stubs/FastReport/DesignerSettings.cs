// Stand-in for FastReport .NET's FastReport.Design.DesignerSettings: the designer window's settings.
using System.Drawing;

namespace FastReport.Design
{
    public class DesignerSettings
    {
        public object ApplicationConnection { get; set; }

        public Font DefaultFont { get; set; }

        public Icon Icon { get; set; }

        public DesignerRestrictions Restrictions { get; set; }

        public string Text { get; set; }
    }
}
