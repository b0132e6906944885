/*
 * Holds one string in a plain property with no change notification, so values set after binding
 * are not pushed to a view.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.Practices.Prism.PubSubEvents;
using Quartz;
using DraraLix.Common;
using DraraLix.Common.Events;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources;
using Infragistics;
using Infragistics.Controls.Charts;

namespace DraraLix.Sources.ViewModels
{
    public class OpcListItem
    {
        public OpcListItem()
        {
        }

        private string _stringValue;
        public string StringValue
        {
            get { return _stringValue; }
            set { _stringValue = value; }

        }
    }
}
