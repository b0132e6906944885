/*
 * Turns a relative period choice (last week, month, quarter or year) into concrete start and end
 * DateTime values anchored on DateTimeProvider.Today. The date-only method ends on the period's
 * last day. The time-of-day method puts startTime on the first day and endTime on the day after
 * the period. Both methods fall back to the previous month and return false if the switch throws,
 * and only exceptions from that fallback escape, tagged with their inputs.
 */
using System;

namespace DraraLix.Common.Helpers
{
  public static class TimePeriodHelper
  {
    /// <summary>
    /// From a TimePeriodSelection enumerated value, produce corresponding start and end dates.
    /// All dates are inclusive.
    /// </summary>
    public static bool TimePeriodSelectionToDateRange(TimePeriodSelection timePeriodSelection, out DateTime startDateTime,
                                                      out DateTime endDateTime)
    {
      // Out parameters must be assigned on every exit, including the rethrow below, so they start
      // as DateTime.MinValue and keep that value if the fallback fails before assigning them.
      startDateTime = default(DateTime);
      endDateTime = default(DateTime);
      // The inner catch absorbs everything thrown by the switch, so this outer handler only sees
      // exceptions from the fallback itself; it records the selection and the values assigned so
      // far in Exception.Data and rethrows with the original stack trace.
      try
      {
        try
        {
          switch (timePeriodSelection)
          {
            case TimePeriodSelection.LastWeek:
              DateTime refDay = DateTimeProvider.Today;
              // Rebuilding from Year, Month and Day drops any time of day Today might carry, so
              // the boundaries fall at midnight.
              DateTime endOfWeekRefDay = new DateTime(refDay.Year, refDay.Month, refDay.Day);
              // Weeks run Monday to Sunday; DayOfWeek counts Sunday as 0, so (DayOfWeek + 6) % 7
              // is the number of days since this week's Monday. On a Wednesday (3) this steps back
              // 9 days, on a Sunday 13, to the previous week's Monday, and the end is 6 days later,
              // its Sunday.
              DateTime startOfWeekRefDay = endOfWeekRefDay.AddDays(- ((int) refDay.DayOfWeek + 6) % 7 - 7);
              startDateTime = startOfWeekRefDay;
              endDateTime = startDateTime.AddDays(6);
              break;
            case TimePeriodSelection.LastMonth:
              DateTime refDay2 = DateTimeProvider.Today;
              DateTime firstOfMonth = new DateTime(refDay2.Year, refDay2.Month, 1);
              // With Today on 15 March, firstOfMonth is 1 March, so the start is 1 February and
              // the end is 28 or 29 February.
              startDateTime = firstOfMonth.AddMonths(- 1);
              endDateTime = firstOfMonth.AddDays(-1);
              break;
            case TimePeriodSelection.LastQuarter:
              DateTime refDay3 = DateTimeProvider.Today;
              // Month - (Month - 1) % 3 rounds down to the quarter's first month: for May (5) it
              // is 5 - 1 = 4, giving April 1, so the previous quarter runs from January 1 to March
              // 31; in January, AddMonths(-3) steps back into October of the previous year.
              DateTime firstOfQuarter = new DateTime(refDay3.Year, refDay3.Month - ((refDay3.Month - 1) % 3), 1);
              startDateTime = firstOfQuarter.AddMonths(- 3);
              DateTime refDay4 = DateTimeProvider.Today;
              DateTime firstOfQuarterRef4 = new DateTime(refDay4.Year, refDay4.Month - ((refDay4.Month - 1) % 3), 1);
              endDateTime = firstOfQuarterRef4.AddDays(-1);
              break;
            case TimePeriodSelection.LastYear:
              DateTime refDay5 = DateTimeProvider.Today;
              startDateTime = new DateTime(refDay5.Year - 1, 1, 1);
              DateTime refDay6 = DateTimeProvider.Today;
              // The other cases end at midnight of the last day, but this case ends at
              // 23:59:59.999 on December 31.
              DateTime endOfPreviousYear = new DateTime(refDay6.Year - 1, 12, 31).AddHours(23).AddMinutes(59).AddSeconds
                                             (
                                               59).AddMilliseconds(999);
              endDateTime = endOfPreviousYear;
              break;
            // Any other selection value, including one outside the enum's named members, is
            // treated as last month.
            default:
              DateTime refDay7 = DateTimeProvider.Today;
              DateTime firstOfMonthRef7 = new DateTime(refDay7.Year, refDay7.Month, 1);
              startDateTime = firstOfMonthRef7.AddMonths(- 1);
              endDateTime = firstOfMonthRef7.AddDays(-1);
              break;
          }
          return true;
        }
        catch (Exception)
        {
          // The fallback covers the previous month, ending one millisecond before the current
          // month begins (23:59:59.999 on its last day); false tells the caller the selection was
          // not applied.
          DateTime refDay = DateTimeProvider.Today;
          DateTime firstOfMonthRef = new DateTime(refDay.Year, refDay.Month, 1);
          startDateTime = firstOfMonthRef.AddMonths(- 1);
          endDateTime = firstOfMonthRef.AddMilliseconds(-1);
          return false;
        }
      }
      catch (Exception ex)
      {
        ex.Data["timePeriodSelection"] = timePeriodSelection;
        ex.Data["startDateTime"] = startDateTime;
        ex.Data["endDateTime"] = endDateTime;
        throw;
      }
    }

    /// <summary>
    /// From a TimePeriodSelection enumerated value, produce corresponding start and end dates.
    /// Specific time of day can be set for the start and end time of day.
    /// </summary>
    public static bool TimePeriodSelectionToDateTimeRange(TimePeriodSelection timePeriodSelection, TimeSpan startTime, TimeSpan endTime,
      out DateTime startDateTime, out DateTime endDateTime)
    {
      startDateTime = default(DateTime);
      endDateTime = default(DateTime);
      try
      {
        try
        {
          switch (timePeriodSelection)
          {
            case TimePeriodSelection.LastWeek:
              DateTime refDay = DateTimeProvider.Today;
              DateTime endOfWeekRefDay = new DateTime(refDay.Year, refDay.Month, refDay.Day);
              DateTime startOfWeekRefDay = endOfWeekRefDay.AddDays(- ((int) refDay.DayOfWeek + 6) % 7 - 7);
              // The Date call strips startTime before endTime is added; with 08:00 and 17:00 on a
              // Wednesday, the range runs from last week's Monday 08:00 to this week's Monday
              // 17:00.
              startDateTime = startOfWeekRefDay.Date.Add(startTime);
              endDateTime = startDateTime.AddDays(7).Date.Add(endTime);
              break;
            case TimePeriodSelection.LastMonth:
              {
                DateTime refDay2 = DateTimeProvider.Today;
                DateTime firstOfMonth = new DateTime(refDay2.Year, refDay2.Month, 1);
                DateTime firstOfLastMonth = firstOfMonth.AddMonths(- 1);
                startDateTime = firstOfLastMonth.Date.Add(startTime);
                // The end lands on the day after last month: with Today on 15 March it is 1 March
                // plus endTime.
                endDateTime = firstOfMonth.Date.Add(endTime);
                break;
              }
            case TimePeriodSelection.LastQuarter:
              {
                DateTime refDay3 = DateTimeProvider.Today;
                DateTime firstOfQuarter = new DateTime(refDay3.Year, refDay3.Month - ((refDay3.Month - 1) % 3), 1);
                DateTime firstOfLastQuarter = firstOfQuarter.AddMonths(- 3);
                startDateTime = firstOfLastQuarter.Date.Add(startTime);
                DateTime refDay4 = DateTimeProvider.Today;
                DateTime firstOfQuarter1 = new DateTime(refDay4.Year, refDay4.Month - ((refDay4.Month - 1) % 3), 1);
                endDateTime = firstOfQuarter1.Date.Add(endTime);
              }
              break;
            case TimePeriodSelection.LastYear:
              {
                DateTime refDay5 = DateTimeProvider.Today;
                DateTime firstOfPreviousYear = new DateTime(refDay5.Year - 1, 1, 1);
                startDateTime = firstOfPreviousYear.Date.Add(startTime);
                DateTime refDay6 = DateTimeProvider.Today;
                DateTime firstOfCurrentYear = new DateTime(refDay6.Year, 1, 1);
                endDateTime = firstOfCurrentYear.Date.Add(endTime);
              }
              break;
            default:
              {
                DateTime refDay7 = DateTimeProvider.Today;
                DateTime firstOfMonthRef7 = new DateTime(refDay7.Year, refDay7.Month, 1);
                // startTime is not added here, so the default range starts at midnight on the
                // first of last month.
                startDateTime = firstOfMonthRef7.AddMonths(- 1);
                endDateTime = firstOfMonthRef7.Date.Add(endTime);
              }
              break;
          }
          return true;
        }
        catch (Exception)
        {
          DateTime refDay = DateTimeProvider.Today;
          DateTime firstOfMonthRef = new DateTime(refDay.Year, refDay.Month, 1);
          startDateTime = firstOfMonthRef.AddMonths(- 1);
          // Like the date-only method, the fallback ignores startTime and endTime.
          endDateTime = firstOfMonthRef.AddMilliseconds(-1);
          return false;
        }
      }
      catch (Exception ex)
      {
        ex.Data["timePeriodSelection"] = timePeriodSelection;
        ex.Data["startTime"] = startTime;
        ex.Data["endTime"] = endTime;
        ex.Data["startDateTime"] = startDateTime;
        ex.Data["endDateTime"] = endDateTime;
        throw;
      }
    }
  }
}
