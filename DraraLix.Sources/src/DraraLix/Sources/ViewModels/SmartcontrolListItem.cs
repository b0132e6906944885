/*
 * Pairs an integer Id with a Name through plain get/set properties; neither raises change
 * notification, so a bound list only reflects values present when it reads them.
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
    public class SmartcontrolListItem
    {
        public SmartcontrolListItem()
        {

        }

        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
