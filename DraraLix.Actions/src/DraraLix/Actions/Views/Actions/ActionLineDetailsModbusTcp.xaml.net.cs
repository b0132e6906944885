using System.Windows;
using System.CodeDom.Compiler;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Actions.Interfaces;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Resources.Classes;


namespace DraraLix.Actions.Views.Actions
{
    public partial class ActionLineDetailsModbusTcp 
    {

   
    }
}
