/*
 * A subclass of the Infragistics XamDialogWindow that adds two plain settable properties: a
 * Windows Forms DialogResult and a callback taking that result. Nothing in this class sets or
 * invokes either property itself.
 */
using System;

namespace DraraLix.Resources.Classes
{
    public class DraraLixDialogWindow : Infragistics.Controls.Interactions.XamDialogWindow
    {
        private System.Windows.Forms.DialogResult _dialogResult;
        public System.Windows.Forms.DialogResult DialogResult
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }
        private Action<System.Windows.Forms.DialogResult> _CallBack;
        public Action<System.Windows.Forms.DialogResult> CallBack
        {
            get { return _CallBack; }
            set { _CallBack = value; }
        }

    }
}
