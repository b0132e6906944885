using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Support;

internal sealed partial class MainForm
{
    /// <summary>Creates the declared controls: three buttons, four panels with their labels, a text box.</summary>
    private void InitializeComponent()
    {
        components = new Container();
        button1 = new Button { Name = "button1", Text = "button1", Location = new Point(12, 230), Size = new Size(75, 23) };
        button2 = new Button { Name = "button2", Text = "button2", Location = new Point(93, 230), Size = new Size(75, 23) };
        button3 = new Button { Name = "button3", Text = "button3", Location = new Point(174, 230), Size = new Size(75, 23) };
        label1 = new Label { Name = "label1", AutoSize = true, Location = new Point(3, 3) };
        label2 = new Label { Name = "label2", AutoSize = true, Location = new Point(3, 23) };
        label3 = new Label { Name = "label3", AutoSize = true, Location = new Point(3, 3) };
        label4 = new Label { Name = "label4", AutoSize = true, Location = new Point(3, 3) };
        label5 = new Label { Name = "label5", AutoSize = true, Location = new Point(3, 3) };
        label6 = new Label { Name = "label6", AutoSize = true, Location = new Point(3, 23) };
        textBox1 = new TextBox { Name = "textBox1", Location = new Point(3, 43), Size = new Size(240, 20) };
        panel1 = new Panel { Name = "panel1", Location = new Point(12, 12), Size = new Size(260, 50) };
        panel2 = new Panel { Name = "panel2", Location = new Point(12, 68), Size = new Size(260, 50) };
        panel3 = new Panel { Name = "panel3", Location = new Point(12, 124), Size = new Size(260, 30) };
        panel4 = new Panel { Name = "panel4", Location = new Point(12, 160), Size = new Size(260, 66) };
        panel1.Controls.AddRange(new Control[] { label1, label2 });
        panel2.Controls.Add(label3);
        panel3.Controls.Add(label4);
        panel4.Controls.AddRange(new Control[] { label5, label6, textBox1 });
        ClientSize = new Size(284, 262);
        Controls.AddRange(new Control[] { panel1, panel2, panel3, panel4, button1, button2, button3 });
        Name = "MainForm";
    }
}
