/*
 * Bundles chart context for adding a comment: the Y axes, the chosen numeric Y axis, a Y value and
 * an X date-time, a series index, a value string and the comment text, all copied from the
 * constructor arguments. The callback takes a ShowAddCommentMessage, so the receiver can hand the
 * same instance back after changing its settable properties.
 */
using System;
using System.Collections.Generic;
using Infragistics.Controls.Charts;

namespace DraraLix.Common.Messages
{
    public class ShowAddCommentMessage
    {
        //
        // Constructeur
        //
        public ShowAddCommentMessage(IEnumerable<Axis> yAxes, NumericYAxis selectedAxis, double yAxisValue, DateTime xAxisDateTime, int index, string value, string comment, Action<ShowAddCommentMessage> callback)
        {
            YAxes = yAxes;
            SelectedYAxis = selectedAxis;
            YAxisValue = yAxisValue;
            XAxisDateTime = xAxisDateTime;
            SerieIndex = index;
            Value = value;
            Comment = comment;
            Callback = callback;
        }
        
        //
        // Fonctions propriétés
        //
        public IEnumerable<Axis> YAxes { get; set; }

        public NumericYAxis SelectedYAxis { get; set; }

        public double YAxisValue { get; set; }

        public DateTime XAxisDateTime { get; set; }

        public int SerieIndex { get; set; }

        public string Value { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// The private setter keeps the callback fixed, while every other property stays writable.
        /// </summary>
        public Action<ShowAddCommentMessage> Callback { get; private set; }
    }
}
