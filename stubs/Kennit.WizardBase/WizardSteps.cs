// Stand-in for Kennit.WizardBase (not served): the wizard's steps, each a panel with a header.
using System.Drawing;
using System.Windows.Forms;

namespace Kennit.WizardBase
{
    public class WizardStep : Panel
    {
        public string Title { get; set; }

        public string Subtitle { get; set; }

        public Font TitleFont { get; set; }

        public Font SubtitleFont { get; set; }

        public Image Icon { get; set; }

        public Image BindingImage { get; set; }
    }

    public class StartStep : WizardStep
    {
    }

    public class IntermediateStep : WizardStep
    {
    }

    public class FinishStep : WizardStep
    {
    }
}
