namespace Singletons
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.panel2 = new Panel();
            this.label3 = new Label();
            this.panel3 = new Panel();
            this.label4 = new Label();
            this.panel4 = new Panel();
            this.label5 = new Label();
            this.label6 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            base.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new Point(12, 12);
            this.label1.Size = new Size(396, 20);
            this.label2.Name = "label2";
            this.label2.Location = new Point(12, 36);
            this.label2.Size = new Size(396, 40);
            this.panel1.Name = "panel1";
            this.panel1.Location = new Point(0, 0);
            this.panel1.Size = new Size(420, 80);
            this.panel1.Controls.AddRange(new Control[] { this.label1, this.label2 });
            this.label3.Name = "label3";
            this.label3.Location = new Point(12, 4);
            this.label3.Size = new Size(396, 20);
            this.panel2.Name = "panel2";
            this.panel2.Location = new Point(0, 80);
            this.panel2.Size = new Size(420, 28);
            this.panel2.Controls.Add(this.label3);
            this.label4.Name = "label4";
            this.label4.Location = new Point(12, 4);
            this.label4.Size = new Size(396, 20);
            this.panel3.Name = "panel3";
            this.panel3.Location = new Point(0, 108);
            this.panel3.Size = new Size(420, 28);
            this.panel3.Controls.Add(this.label4);
            this.label5.Name = "label5";
            this.label5.Location = new Point(12, 4);
            this.label5.Size = new Size(190, 20);
            this.label6.Name = "label6";
            this.label6.Location = new Point(208, 4);
            this.label6.Size = new Size(200, 20);
            this.panel4.Name = "panel4";
            this.panel4.Location = new Point(0, 136);
            this.panel4.Size = new Size(420, 28);
            this.panel4.Controls.AddRange(new Control[] { this.label5, this.label6 });
            this.textBox1.Name = "textBox1";
            this.textBox1.Location = new Point(12, 168);
            this.textBox1.Size = new Size(396, 80);
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.button1.Name = "button1";
            this.button1.Location = new Point(12, 258);
            this.button1.Size = new Size(120, 23);
            this.button2.Name = "button2";
            this.button2.Location = new Point(150, 258);
            this.button2.Size = new Size(120, 23);
            this.button3.Name = "button3";
            this.button3.Location = new Point(288, 258);
            this.button3.Size = new Size(120, 23);
            this.button3.DialogResult = DialogResult.Cancel;
            base.CancelButton = this.button3;
            base.ClientSize = new Size(420, 293);
            base.Controls.AddRange(new Control[] { this.panel1, this.panel2, this.panel3, this.panel4, this.textBox1, this.button1, this.button2, this.button3 });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "MainForm";
            base.ResumeLayout(false);
        }
    }
}
