using System;
using System.Windows.Forms;
using DraraLix.Licensing;

namespace ActivationWizard
{
    /// <summary>
    /// Opens the licence activation wizard as the client's About view does.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            DialogResult result = new ProductLicense().ShowActivationWizard();
            Console.WriteLine("Activation wizard closed: " + result);
        }
    }
}
