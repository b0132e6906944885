using System.Collections.Generic;
using System.Windows.Controls;

namespace DraraLix.Resources.Localization
{
    /// <summary>
    /// Fills the editors' combo boxes from a list of texts and values: the text is shown, the value
    /// selected.
    /// </summary>
    internal static class ComboBoxExtensions
    {
        internal static void AddToCombobox(this ComboBox comboBox, Dictionary<string, int> items)
        {
            comboBox.ItemsSource = items;
            comboBox.DisplayMemberPath = "Key";
            comboBox.SelectedValuePath = "Value";
        }

        internal static void SetComboboxText(this ComboBox comboBox, string text)
        {
            comboBox.Text = text;
        }

        internal static void SetComboboxToolTip(this ComboBox comboBox, string toolTip)
        {
            comboBox.ToolTip = toolTip;
        }
    }
}
