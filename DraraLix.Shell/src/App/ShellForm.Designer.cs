using System.Windows.Forms;

namespace App
{
    internal sealed partial class ShellForm
    {
        /// <summary>
        /// Creates the form's declared controls: three panels of labels (value before, new value, start and
        /// time), the value box, and the select-next, apply and exit buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.Label1 = new Label();
            this.labelStartFrom = new Label();
            this.labelTimeInMilliseconds = new Label();
            this.newValuePreSource = new Label();
            this.oldValueLabel = new Label();
            this.newValueLabel = new Label();
            this.dataPointValueTextBox = new TextBox();
            this.selectNextButton = new Button();
            this.applyButton = new Button();
            this.exitButton = new Button();
            this.SuspendLayout();

            this.Label1.AutoSize = true;
            this.Label1.Dock = DockStyle.Top;
            this.labelStartFrom.AutoSize = true;
            this.labelStartFrom.Dock = DockStyle.Top;
            this.labelTimeInMilliseconds.AutoSize = true;
            this.labelTimeInMilliseconds.Dock = DockStyle.Top;
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 60;
            this.panel1.Controls.AddRange(new Control[] { this.labelTimeInMilliseconds, this.labelStartFrom, this.Label1 });

            this.oldValueLabel.AutoSize = true;
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Height = 25;
            this.panel3.Controls.Add(this.oldValueLabel);

            this.newValueLabel.AutoSize = true;
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Height = 25;
            this.panel4.Controls.Add(this.newValueLabel);

            this.newValuePreSource.AutoSize = true;
            this.newValuePreSource.Dock = DockStyle.Left;
            this.dataPointValueTextBox.Dock = DockStyle.Fill;
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Height = 25;
            this.panel2.Controls.AddRange(new Control[] { this.dataPointValueTextBox, this.newValuePreSource });

            this.selectNextButton.Name = "selectNextButton";
            this.selectNextButton.Location = new System.Drawing.Point(12, 150);
            this.applyButton.Name = "applyButton";
            this.applyButton.Location = new System.Drawing.Point(100, 150);
            this.exitButton.Name = "exitButton";
            this.exitButton.Location = new System.Drawing.Point(188, 150);
            this.exitButton.DialogResult = DialogResult.Cancel;

            this.ClientSize = new System.Drawing.Size(280, 185);
            this.Controls.AddRange(new Control[] { this.panel2, this.panel4, this.panel3, this.panel1, this.selectNextButton, this.applyButton, this.exitButton });
            this.Name = "ShellForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
