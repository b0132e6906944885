using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Infragistics.Controls.Charts;

using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Carries everything needed to print one chart. No field is set on construction, so consumers
    /// must handle a null Source, SelectedItems, Graph or Legenda.
    /// </summary>
    public class GraphPrintData
    {
        private Source _source;                         //!< Source
        private System.Collections.Generic.List<TreeItem> _selectedItems;    //!< Selected graph grid items
        /// <summary>
        /// The Bitmap instances are held by reference and never disposed here. Whoever creates them
        /// decides when they are released.
        /// </summary>
        private Bitmap _graph;                          //!< Graph image
        private Bitmap _legenda;	                    //!< Graph legenda image


        #region PUBLIC PROPERTIES

        //!< Source
        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }

        //!< Selected channels from graph
        public System.Collections.Generic.List<TreeItem> SelectedItems
        {
            get { return _selectedItems; }
            set { _selectedItems = value; }
        }

        //!< Graph image
        public Bitmap Graph
        {
            get { return _graph; }
            set { _graph = value; }
        }

        //!< Graph legenda image
        public Bitmap Legenda
        {
            get { return _legenda; }
            set { _legenda = value; }
        }

        #endregion

        //!< Channels shown in the graph (the sources module's history prints one channel and leaves it empty)
        public System.Collections.Generic.List<Channel> Channels { get; set; }

        //!< Width of the graph and of its legend on the printed page
        public double ImageWidth { get; set; }

        public double LegendImageWidth { get; set; }
    }
}
