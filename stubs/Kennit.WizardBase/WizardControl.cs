// Stand-in for Kennit.WizardBase (not served): a small working WinForms wizard. It shows one step at
// a time under a header (the step's title and subtitle), with Help, Back, Next, Finish and Cancel
// buttons. Back and Next raise their events on the step they leave, then move; Finish shows on the
// last step in the place of Next. The Enabled/Visible flags are the owner's to set and persist across
// steps.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Kennit.WizardBase
{
    public class WizardClickEventArgs : EventArgs
    {
    }

    public class WizardNextButtonClickEventArgs : WizardClickEventArgs
    {
    }

    public delegate void WizardClickEventHandler(WizardControl sender, WizardClickEventArgs e);

    public delegate void WizardNextButtonClickEventHandler(WizardControl sender, WizardNextButtonClickEventArgs e);

    public class WizardStepCollection : Collection<WizardStep>
    {
        private readonly WizardControl owner;

        internal WizardStepCollection(WizardControl owner)
        {
            this.owner = owner;
        }

        public new int Add(WizardStep step)
        {
            base.Add(step);
            return this.Count - 1;
        }

        protected override void InsertItem(int index, WizardStep item)
        {
            base.InsertItem(index, item);
            this.owner.StepAdded(item);
        }
    }

    public class WizardControl : UserControl
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 56, BackColor = SystemColors.Window };
        private readonly Label titleLabel = new Label { Location = new Point(12, 6), AutoSize = true };
        private readonly Label subtitleLabel = new Label { Location = new Point(24, 30), AutoSize = true };
        private readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        private readonly Button helpButton = new Button { Name = "btnHelp", Text = "Help" };
        private readonly Button backButton = new Button { Name = "btnBack", Text = "< Back" };
        private readonly Button nextButton = new Button { Name = "btnNext", Text = "Next >" };
        private readonly Button finishButton = new Button { Name = "btnFinish", Text = "Finish" };
        private readonly Button cancelButton = new Button { Name = "btnCancel", Text = "Cancel" };
        private bool nextButtonVisible = true;
        private int currentStepIndex = -1;

        public WizardControl()
        {
            this.WizardSteps = new WizardStepCollection(this);
            this.header.Controls.Add(this.titleLabel);
            this.header.Controls.Add(this.subtitleLabel);
            this.buttonBar.Controls.AddRange(new Control[] { this.cancelButton, this.finishButton, this.nextButton, this.backButton, this.helpButton });
            this.Controls.Add(this.buttonBar);
            this.Controls.Add(this.header);
            this.backButton.Click += (s, e) => this.MoveBy(-1);
            this.nextButton.Click += (s, e) => this.MoveBy(1);
            this.finishButton.Click += (s, e) => this.FinishButtonClick?.Invoke(this, EventArgs.Empty);
            this.cancelButton.Click += (s, e) => this.CancelButtonClick?.Invoke(this, EventArgs.Empty);
        }

        public event WizardClickEventHandler BackButtonClick;

        public event WizardNextButtonClickEventHandler NextButtonClick;

        public event EventHandler FinishButtonClick;

        public event EventHandler CancelButtonClick;

        public WizardStepCollection WizardSteps { get; }

        public int CurrentStepIndex
        {
            get { return this.currentStepIndex; }
        }

        public bool BackButtonEnabled { get { return this.backButton.Enabled; } set { this.backButton.Enabled = value; } }

        public bool BackButtonVisible { get { return this.backButton.Visible; } set { this.backButton.Visible = value; } }

        public bool NextButtonEnabled { get { return this.nextButton.Enabled; } set { this.nextButton.Enabled = value; } }

        public bool NextButtonVisible
        {
            get { return this.nextButtonVisible; }
            set { this.nextButtonVisible = value; this.ShowStep(); }
        }

        public bool CancelButtonEnabled { get { return this.cancelButton.Enabled; } set { this.cancelButton.Enabled = value; } }

        public bool CancelButtonVisible { get { return this.cancelButton.Visible; } set { this.cancelButton.Visible = value; } }

        public bool HelpButtonEnabled { get { return this.helpButton.Enabled; } set { this.helpButton.Enabled = value; } }

        public bool HelpButtonVisible { get { return this.helpButton.Visible; } set { this.helpButton.Visible = value; } }

        internal void StepAdded(WizardStep step)
        {
            step.Dock = DockStyle.Fill;
            step.Visible = false;
            this.Controls.Add(step);
            step.BringToFront();
            if (this.currentStepIndex < 0)
            {
                this.currentStepIndex = 0;
            }
            this.ShowStep();
        }

        protected override void OnCreateControl()
        {
            // The owner fills the steps' titles after adding them, so the header is read again here.
            base.OnCreateControl();
            this.ShowStep();
        }

        private void MoveBy(int offset)
        {
            // The button takes the focus first, so the field being edited is left before the events.
            (offset < 0 ? this.backButton : this.nextButton).Select();
            if (offset < 0)
            {
                this.BackButtonClick?.Invoke(this, new WizardClickEventArgs());
            }
            else
            {
                this.NextButtonClick?.Invoke(this, new WizardNextButtonClickEventArgs());
            }
            int target = this.currentStepIndex + offset;
            if (target >= 0 && target < this.WizardSteps.Count)
            {
                this.currentStepIndex = target;
                this.ShowStep();
            }
        }

        private void ShowStep()
        {
            bool last = this.currentStepIndex == this.WizardSteps.Count - 1;
            for (int i = 0; i < this.WizardSteps.Count; i++)
            {
                this.WizardSteps[i].Visible = i == this.currentStepIndex;
            }
            if (this.currentStepIndex >= 0)
            {
                WizardStep step = this.WizardSteps[this.currentStepIndex];
                this.titleLabel.Text = step.Title;
                this.titleLabel.Font = step.TitleFont ?? this.Font;
                this.subtitleLabel.Text = step.Subtitle;
                this.subtitleLabel.Font = step.SubtitleFont ?? this.Font;
            }
            this.nextButton.Visible = this.nextButtonVisible && !last;
            this.finishButton.Visible = last;
        }
    }
}
