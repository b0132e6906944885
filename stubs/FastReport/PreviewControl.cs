// Stand-in for FastReport .NET's FastReport.Preview.PreviewControl: the preview's toolbar with the buttons
// Buttons names (disabled: printing, saving, mailing, finding and zooming need the renderer), the page area
// and a status line telling what the report shown holds. The stand-in renders no pages.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.Preview
{
    public class PreviewControl : UserControl
    {
        private readonly ToolStrip _toolbar = new ToolStrip();
        private readonly Panel _pages = new Panel();
        private readonly StatusStrip _status = new StatusStrip();
        private readonly ToolStripStatusLabel _statusText = new ToolStripStatusLabel();
        private PreviewButtons _buttons;

        public PreviewControl()
        {
            _pages.Dock = DockStyle.Fill;
            _pages.AutoScroll = true;
            _toolbar.Dock = DockStyle.Top;
            _status.Items.Add(_statusText);
            Controls.Add(_pages);
            Controls.Add(_toolbar);
            Controls.Add(_status);
        }

        public PreviewButtons Buttons
        {
            get { return _buttons; }
            set
            {
                _buttons = value;
                _toolbar.Items.Clear();
                foreach (PreviewButtons button in System.Enum.GetValues(typeof(PreviewButtons)))
                {
                    if (button != PreviewButtons.None && (value & button) == button)
                    {
                        _toolbar.Items.Add(new ToolStripButton(button.ToString()) { Name = "btn" + button, Enabled = false });
                    }
                }
            }
        }

        public Point PageOffset { get; set; }

        public Utils.UIStyle UIStyle { get; set; }

        /// <summary>
        /// Shows a prepared report: its template size, its enabled data sources and its page count.
        /// </summary>
        internal void ShowPrepared(int templateLength, string[] dataSources, int pageCount)
        {
            _statusText.Text = string.Format("Template: {0} bytes | Data: {1} | Pages: {2} (no renderer)",
                templateLength, dataSources.Any() ? string.Join(", ", dataSources) : "none", pageCount);
        }
    }
}
