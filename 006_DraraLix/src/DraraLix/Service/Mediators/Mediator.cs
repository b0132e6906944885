using System.Collections.Generic;
using System.Globalization;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Helpers;

namespace DraraLix.Service.Mediators
{
    /// <summary>
    /// The base for data-source handlers; it fixes the separator pair once, from the culture at
    /// construction time.
    /// </summary>
    internal abstract class Mediator
    {
        protected readonly Source _source;
        protected readonly string _convSep1;
        protected readonly string _convSep2;
        private bool _end;

        protected Mediator(Source source)
        {
            _source = source;

            string cultDecSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // convSep1 is the foreign separator and convSep2 the local one, so ToOSLocale can map
            // readings into the OS decimal format.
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

        public abstract bool Receive(List<Channel> channelsToCollect);
        public abstract bool Stop();
    }
}
