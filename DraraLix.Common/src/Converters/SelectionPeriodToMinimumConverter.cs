/*
 * Turns a SelectionPeriod into an hour count for a binding, and passes values back unchanged as
 * SelectionPeriod without reversing the hour mapping.
 */
namespace DraraLix.Common.Converters {
    using System;
    using System.Diagnostics;
    using System.Windows.Data;
    using DataLayer.Helpers;

    /// <summary>
    /// Maps a SelectionPeriod to a negative hour offset, for example TwelveHours gives -12 hours.
    /// </summary>
    public class SelectionPeriodToMinimumConverter : IValueConverter {
        Object IValueConverter.Convert(Object value,
                                       Type targetType,
                                       Object parameter,
                                       System.Globalization.CultureInfo culture) {
            SelectionPeriod selectionPeriodEnum = default(SelectionPeriod);
            try {
                selectionPeriodEnum = (SelectionPeriod) value;
                // Only three members have their own case; every other SelectionPeriod value falls
                // through to -24.
                switch (selectionPeriodEnum) {
                    case SelectionPeriod.OneHour:
                        return -1;

                    case SelectionPeriod.ThreeHours:
                        return -3;

                    case SelectionPeriod.TwelveHours:
                        return -12;
                }

                return -24;
            }
            catch {
                return -24;
            }
        }

        Object IValueConverter.ConvertBack(Object value,
                                           Type targetType,
                                           Object parameter,
                                           System.Globalization.CultureInfo culture) {
            try {
                // Unlike in Convert, a failed cast here is printed to debug output and rethrown.
                return (SelectionPeriod) value;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
