using System;
using DraraLix.Common.Helpers;
using Xunit;

namespace DraraLix.Tests.Common
{
    /// <summary>
    /// xUnit creates and disposes an instance for each test, so Dispose runs after every test.
    /// </summary>
    public class TimePeriodHelperTests : IDisposable
    {
        private static void Today(int year, int month, int day)
        {
            var today = new DateTime(year, month, day);
            // TodaySource is static and holds this fixed date until Dispose clears it.
            DateTimeProvider.TodaySource = () => today;
        }

        public void Dispose()
        {
            DateTimeProvider.TodaySource = null;
        }

        [Fact]
        public void LastWeek_OnASunday_IsThePreviousMondayToSunday()
        {
            Today(2026, 12, 20); // a Sunday

            DateTime start, end;
            Assert.True(TimePeriodHelper.TimePeriodSelectionToDateRange(TimePeriodSelection.LastWeek, out start, out end));

            Assert.Equal(new DateTime(2026, 12, 7), start);
            Assert.Equal(new DateTime(2026, 12, 13), end);
        }

        [Fact]
        public void LastQuarter_InJanuary_IsTheLastQuarterOfThePreviousYear()
        {
            Today(2027, 1, 15);

            DateTime start, end;
            Assert.True(TimePeriodHelper.TimePeriodSelectionToDateRange(TimePeriodSelection.LastQuarter, out start, out end));

            // On 15 Jan 2027 the last quarter is 1 Oct to 31 Dec of the year before.
            Assert.Equal(new DateTime(2026, 10, 1), start);
            Assert.Equal(new DateTime(2026, 12, 31), end);
        }

        [Fact]
        public void LastWeek_WithTimesOfDay_EndsOnTheMondayOpeningThisWeek()
        {
            Today(2026, 12, 16); // a Wednesday

            DateTime start, end;
            Assert.True(TimePeriodHelper.TimePeriodSelectionToDateTimeRange(TimePeriodSelection.LastWeek,
                new TimeSpan(6, 0, 0), new TimeSpan(5, 59, 0), out start, out end));

            // With 06:00 to 05:59 the range runs from 7 Dec 06:00 to 14 Dec 05:59. That is one day
            // past the Sunday that ends the plain date range.
            Assert.Equal(new DateTime(2026, 12, 7, 6, 0, 0), start);
            Assert.Equal(new DateTime(2026, 12, 14, 5, 59, 0), end);
        }

        [Fact]
        public void LastYear_BeforeYearTwo_FallsBackToThePreviousMonthAndReturnsFalse()
        {
            // Year 1 has no previous year, so the range is January of year 1, ending at
            // 23:59:59.999 on 31 Jan.
            Today(1, 2, 10);

            DateTime start, end;
            Assert.False(TimePeriodHelper.TimePeriodSelectionToDateRange(TimePeriodSelection.LastYear, out start, out end));

            Assert.Equal(new DateTime(1, 1, 1), start);
            Assert.Equal(new DateTime(1, 2, 1).AddMilliseconds(-1), end);
        }

        [Fact]
        public void AFailingFallback_IsRethrownWithTheSelection()
        {
            // Year 1 has no month before January, so the range cannot be built and the exception
            // carries the selection in Data.
            Today(1, 1, 10);

            DateTime start, end;
            var ex = Assert.Throws<ArgumentOutOfRangeException>(() =>
                TimePeriodHelper.TimePeriodSelectionToDateRange(TimePeriodSelection.LastMonth, out start, out end));

            Assert.Equal(TimePeriodSelection.LastMonth, ex.Data["timePeriodSelection"]);
        }
    }
}
