using System;
using System.Collections.Generic;
using DraraLix.Common.Classes;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using Xunit;

namespace DraraLix.Tests.Common
{
    public class En50160BuilderTests
    {
        private static readonly DateTime Monday = new DateTime(2026, 12, 7);

        private static Observation Observation(DisturbanceCategory category, MonitorSetting setting)
        {
            return new Observation { DisturbanceCategory = category, TimeStart = Monday.AddDays(1), MonitorSetting = setting };
        }

        private static MonitorSetting Setting()
        {
            var dataSource = new DataSource { Name = "PQ box", SerialNumber = "SN-1", Version = "2.4" };
            return new MonitorSetting { NominalVoltage = 400, NominalFrequency = 60, DataSource = dataSource };
        }

        [Fact]
        public void Build_OverAWeek_FillsDeviceAndMeasurementSystemFromTheMonitorSetting()
        {
            var observations = new List<Observation> { Observation(DisturbanceCategory.ShortDurationInstantSag, Setting()) };
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(7).AddMilliseconds(-1), observations);
            var selection = new UserSelection { DeviceInformation = true, MeasurementSystem = true };

            string error;
            Assert.True(builder.Build(selection, out error));

            Assert.Equal("", error);
            Assert.Equal(En50160Status.OK, builder.En50160Data.Status);
            Assert.Equal("PQ box", builder.En50160Data.DeviceInformation.Type);
            Assert.Equal("SN-1", builder.En50160Data.DeviceInformation.SerialNumber);
            Assert.Equal(400, builder.En50160Data.MeasurementSystem.NominalVoltage);
            Assert.Equal(60, builder.En50160Data.MeasurementSystem.NominalFrequency);
        }

        [Fact]
        public void Build_OverLessThanSevenDays_MarksNot7Days()
        {
            var observations = new List<Observation> { Observation(DisturbanceCategory.LongDurationSwell, Setting()) };
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(3), observations);

            string error;
            Assert.True(builder.Build(new UserSelection(), out error));

            Assert.Equal(En50160Status.Not7Days, builder.En50160Data.Status);
        }

        [Fact]
        public void Build_WithoutAMonitorSetting_FailsTheDeviceSectionAndSkipsTheRest()
        {
            var observations = new List<Observation> { Observation(DisturbanceCategory.Imbalance, null) };
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(7), observations);
            var selection = new UserSelection { DeviceInformation = true, MeasurementSystem = true };

            string error;
            Assert.False(builder.Build(selection, out error));

            Assert.StartsWith("Building device information has failed: System.NullReferenceException", error);
            Assert.Null(builder.En50160Data.MeasurementSystem.System);
        }

        [Fact]
        public void DipSwellReport_HoldsOnlySagsAndSwells()
        {
            var observations = new List<Observation>
            {
                Observation(DisturbanceCategory.ShortDurationMomentarySag, Setting()),
                Observation(DisturbanceCategory.ShortDurationMomentaryInterrupt, Setting()),
                Observation(DisturbanceCategory.LongDurationSwell, Setting())
            };
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(7), observations);

            var table = builder.ToDataSetVoltageDipSwellReport().Tables["VoltageDipSwell"];

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("LongDurationSwell", table.Rows[1]["DisturbanceCategory"]);
        }
    }
}
