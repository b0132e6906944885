/*
 * Holds the page's state: the view model, plus the pending details message and the dialog showing
 * it, which ShowActionLineDetails sets together and btnOk_Click clears.
 */
using System.Windows;
using System.CodeDom.Compiler;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Actions.Interfaces;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Resources.Classes;


namespace DraraLix.Actions.Views.Actions
{
    public partial class Actions
    {

        private readonly IActionsViewModel _vm;
        private ShowActionLineDetailsMessage _actionLineDetailsMessage;
        private DraraLixDialogWindow _actionLineDetails;
    }
}
