/*
 * Base for the mediators that collect channels of one Source. It keeps the source, a
 * decimal-separator pair picked from the current culture, and a stop flag that subclasses poll
 * under several names. TryReadChannels and Disconnect only forward to the abstract Receive and
 * Stop. The conversion helpers pass read text to ValueHandler.ProcessValue together with the
 * channel's last recorded value, so deltas are worked out against that value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Helpers;

namespace DraraLix.Service.Mediators
{
    internal abstract class Mediator
    {
        protected readonly Source _source;
        protected readonly string _convSep1;
        protected readonly string _convSep2;
        private bool _end;

        protected Mediator(Source source)
        {
            _source = source;

            // Chosen once, at construction: a comma culture gets (dot, comma), any other gets
            // (comma, dot), and these become the convSep1 and convSep2 handed to ValueHandler. A
            // later culture change is not seen.
            string cultDecSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            if (cultDecSep.Equals(Strings.Constants.comma))
            {
                _convSep1 = Strings.Constants.dot;
                _convSep2 = Strings.Constants.comma;
            }
            else
            {
                _convSep1 = Strings.Constants.comma;
                _convSep2 = Strings.Constants.dot;
            }
        }

        internal bool End { get { return _end; } set { _end = value; } }

        // A stop request of the writer (End) under the names the mediators read it by.
        protected bool Cancelled { get { return _end; } }
        protected bool CancelRequestPending { get { return _end; } }
        protected bool CancellationPending() { return _end; }
        protected bool Stopping() { return _end; }

        protected string ClassNameLogText { get { return GetType().Name; } }

        private DateTime _lastDay = DateTime.MinValue;

        /// <summary>True on the first call of each calendar day.</summary>
        protected bool NewDay()
        {
            // Compared by local date; _lastDay starts at MinValue, so the first call returns true.
            if (_lastDay == DateTime.Today)
                return false;
            _lastDay = DateTime.Today;
            return true;
        }

        protected static string ToVariant(object value)
        {
            // Uses the invariant culture, so 1.5 becomes '1.5' even where the decimal separator is
            // a comma.
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Decodes a read text by the channel's data type (ValueHandler); ftype is the delta value.</summary>
        protected static string ConvertData(string data, Channel channel, string convSep1, string convSep2, string unit, out string ftype)
        {
            // unit is not passed on; a channel with no recorded value sends null as the last
            // value. Returns null when ProcessValue fails.
            return ValueHandler.ProcessValue(data, channel, convSep1, convSep2, channel.LastRecordedValue == null ? null : channel.LastRecordedValue.Value, out ftype);
        }

        protected static string Convert(string data, Channel channel, string convSep1, string convSep2, string fragment, out string convertedValue)
        {
            // The converted string goes both into convertedValue and into the return value, while
            // the delta goes to fragment.
            return convertedValue = ValueHandler.ProcessValue(data, channel, convSep1, convSep2, channel.LastRecordedValue == null ? null : channel.LastRecordedValue.Value, out fragment);
        }

        public abstract bool Receive(List<Channel> channelsToCollect);
        public abstract bool Stop();

        /// <summary>Reads the channels due; false when the read failed.</summary>
        public bool TryReadChannels(List<Channel> channelsToCollect)
        {
            return Receive(channelsToCollect);
        }

        public bool Disconnect()
        {
            return Stop();
        }
    }
}
