using System;
using System.Collections.Generic;
using System.Linq;
using DraraLix.Common.Classes;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using Xunit;

namespace DraraLix.Tests.Common
{
    public class En50160BuilderTests
    {
        /// <summary>
        /// A Monday, so adding seven days lands on the following Monday at midnight.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2026, 12, 7);

        private static List<Observation> Observations()
        {
            // One day after the start, this observation falls inside both tests' ranges; its
            // nominal values are read back below.
            var observation = new Observation
            {
                DisturbanceCategory = DisturbanceCategory.ShortDurationTemporarySag,
                TimeStart = Monday.AddDays(1),
                DataSource = new DataSource { Location = "Substation 4", SerialNumber = "SN-17", Owner = "Grid Ltd" },
                MonitorSetting = new MonitorSetting
                {
                    NominalVoltage = 400,
                    NominalFrequency = 60,
                    NominalCurrent = 5,
                    SettingPhysicalConnection = SettingPhysicalConnection.TwoElementDelta
                }
            };
            return new List<Observation> { observation };
        }

        // The sections that read the database are off; the device and measurement-system sections
        // run from the observations, every other section puts its fallback rows in the report.
        private static UserSelection InMemorySelection()
        {
            return new UserSelection { RecordingIntervals = false, LimitValues = false, SummaryValues = false };
        }

        [Fact]
        public void Build_OverAWeek_FillsTheResultFromTheObservationsAndReportsTheSkippedSections()
        {
            // The end is 13 Dec 23:59:59.999, a millisecond short of seven full days, which still
            // counts as a whole week (status OK).
            var builder = new En50160Builder(new Source { Description = "Feeder 2" }, Monday, Monday.AddDays(7).AddMilliseconds(-1), Observations());
            var progress = new List<int>();
            builder.ReportProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

            string error;
            Assert.True(builder.Build(InMemorySelection(), out error));

            // On success the error comes back as an empty string, not null.
            Assert.Equal("", error);
            var result = builder.En50160Data;
            Assert.Equal(En50160Status.OK, result.Status);
            Assert.Equal("Substation 4", result.DeviceInformation.Location);
            Assert.Equal("Grid Ltd", result.DeviceInformation.Responsible);
            Assert.Equal("Feeder 2", result.DeviceInformation.GridOperator);
            Assert.Equal(400, result.MeasurementSystem.NominalVoltage);
            Assert.Equal(60, result.MeasurementSystem.NominalFrequency);
            Assert.Equal("A", result.MeasurementSystem.MeasurementMethod);
            // Five sections with a profile and a limit row, events and amplitude tables with three
            // limit rows each, and the log's header and limit row.
            var rows = builder.DataTables.Tables["En50160"].Rows.Cast<System.Data.DataRow>().ToList();
            Assert.Equal(18, rows.Count);
            // Index 16 is the log's header; its limit row is the last of the 18.
            Assert.Equal("Data quality log", rows[16]["Name"]);
            // The last progress report must reach 100, whatever steps came before it.
            Assert.Equal(100, progress.Last());
            // The single sag observation is the only one in the dip and swell list.
            Assert.Single(builder.ObservationsVoltageDipSwell);
        }

        [Fact]
        public void Build_OverLessThanSevenDays_MarksTheResultNot7Days()
        {
            // Monday to Monday plus six days is six days at midnight, one short of a week.
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(6), Observations());

            // Build still succeeds; the short range shows only in the status.
            Assert.True(builder.Build(InMemorySelection()));

            Assert.Equal(En50160Status.Not7Days, builder.En50160Data.Status);
        }
    }
}
