/*
 * Code-behind for the action lines control. The constructor takes the view model but only loads
 * the XAML and sets no DataContext.
 */
using System.Windows.Controls;
using DraraLix.Actions.Interfaces;

namespace DraraLix.Actions.Views.Actions
{
    public partial class ActionLines : UserControl
    {
        #region CONSTRUCTORS

        public ActionLines(IActionsViewModel vm)
        {
            InitializeComponent();
        }
        #endregion
    }
}
