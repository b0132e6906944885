using System.Windows.Forms;

namespace App.Core
{
    internal sealed partial class MainForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            panel1 = new Panel();
            panel2 = new Panel();
            panel3 = new Panel();
            panel4 = new Panel();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            textBox1 = new TextBox();
            _panelModel = new PanelModel();
            _detailPanelModel = new PanelModel();
            panel1.Controls.Add(label1);
            panel1.Controls.Add(label2);
            panel2.Controls.Add(label3);
            panel3.Controls.Add(label4);
            panel4.Controls.Add(label5);
            panel4.Controls.Add(label6);
            panel4.Controls.Add(textBox1);
            Controls.Add(panel1);
            Controls.Add(panel2);
            Controls.Add(panel3);
            Controls.Add(panel4);
            Controls.Add(button1);
            Controls.Add(button2);
            Controls.Add(button3);
        }
    }
}
