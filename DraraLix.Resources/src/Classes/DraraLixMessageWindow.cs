using System;
using System.Windows;
using Infragistics.Controls.Interactions;

namespace DraraLix.Resources.Classes
{
    /// <summary>
    /// The calls that show one message in the window: SetDialogType first, then the title, the text, the
    /// optional details and the height cap, then ShowDialog. The window stays open until one of its buttons
    /// hides it and reports the result to CallBack.
    /// </summary>
    public partial class DraraLixMessageWindow
    {
        public static readonly DependencyProperty DetailsTextProperty = DependencyProperty.Register("DetailsText", typeof(string), typeof(DraraLixMessageWindow), new PropertyMetadata(null));

        /// <summary>
        /// Extra text shown below the message; the template hides it while it is null.
        /// </summary>
        public string DetailsText
        {
            get { return (string)GetValue(DetailsTextProperty); }
            set { SetValue(DetailsTextProperty, value); }
        }

        /// <summary>
        /// Starts a new message: selects its style and clears the details of the previous one.
        /// </summary>
        public void SetDialogType(DialogType dialogType)
        {
            try
            {
                this.DialogType = dialogType;
                this.DetailsText = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetTitle(string title)
        {
            try
            {
                this.Header = title;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetPlainText(string text)
        {
            try
            {
                this.Content = text;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetDetailsText(string details)
        {
            try
            {
                this.DetailsText = string.IsNullOrEmpty(details) ? null : details;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetMaximumHeigt(double maximumHeight)
        {
            try
            {
                this.MaxHeight = maximumHeight;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Shows the window again (the button handlers hide it) with no result yet.
        /// </summary>
        public void ShowDialog()
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                this.SetValue(UIElement.VisibilityProperty, Visibility.Visible);
                this.SetValue(XamDialogWindow.WindowStateProperty, Infragistics.Controls.Interactions.WindowState.Normal);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
