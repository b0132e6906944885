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

        private static void AddVoltageSeries(Observation observation, Phase phase, QuantityCharacteristic characteristic, TimeSpan step, params string[] values)
        {
            var channel = new ChannelInstance { ChannelDefinition = new ChannelDefinition { Phase = phase, QuantityMeasured = QuantityMeasured.Voltage } };
            var series = new SeriesInstance { SeriesDefinition = new SeriesDefinition { QuantityCharacteristic = characteristic, ValueType = SeriesValueType.Average } };
            for (int i = 0; i < values.Length; i++)
                series.SeriesValues.Add(new SeriesValue { Timestamp = Monday + TimeSpan.FromTicks(step.Ticks * i), Value = values[i] });
            channel.SeriesInstances.Add(series);
            observation.ChannelInstances.Add(channel);
        }

        private static string[] Values(int count, string value, int overCount, string over)
        {
            var values = new string[count];
            for (int i = 0; i < count; i++) values[i] = i < overCount ? over : value;
            return values;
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

        [Fact]
        public void Flicker_APhaseOverPlt1InMoreThan5PercentOfTheTwoHourValues_IsNotSatisfied()
        {
            var observation = Observation(DisturbanceCategory.None, Setting());
            var twoHours = TimeSpan.FromHours(2);
            AddVoltageSeries(observation, Phase.AN, QuantityCharacteristic.FlickerPLT, twoHours, Values(84, "0.5", 0, null));
            AddVoltageSeries(observation, Phase.BN, QuantityCharacteristic.FlickerPLT, twoHours, Values(84, "0.5", 5, "1.2"));
            AddVoltageSeries(observation, Phase.CN, QuantityCharacteristic.FlickerPLT, twoHours, Values(84, "0.5", 4, "1.2"));
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(7).AddMilliseconds(-1), new List<Observation> { observation });

            string error;
            Assert.True(builder.Build(new UserSelection { Flicker = true }, out error));

            var flicker = builder.En50160Data.LongTermFlicker;
            Assert.Equal(Verdict.Satisfied, flicker.AvailabilityStateU1);
            Assert.Equal(Verdict.NotSatisfied, flicker.AvailabilityStateU2);
            Assert.Equal(Verdict.Satisfied, flicker.AvailabilityStateU3);
            Assert.Equal(1.2, flicker.MaxU2);
            Assert.False(builder.En50160Data.Passed);
            Assert.Equal(En50160Status.LimitViolation, builder.En50160Data.Status);
        }

        [Fact]
        public void Thd_MissingTenMinuteValuesCountAgainstThe95PercentRule()
        {
            var observation = Observation(DisturbanceCategory.None, Setting());
            var tenMinutes = TimeSpan.FromMinutes(10);
            AddVoltageSeries(observation, Phase.AN, QuantityCharacteristic.TotalThd, tenMinutes, Values(1008, "2,5", 0, null));
            AddVoltageSeries(observation, Phase.BN, QuantityCharacteristic.TotalThd, tenMinutes, Values(950, "2,5", 0, null));
            AddVoltageSeries(observation, Phase.CN, QuantityCharacteristic.TotalThd, tenMinutes, Values(1008, "2,5", 40, "8,5"));
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(7).AddMilliseconds(-1), new List<Observation> { observation });

            string error;
            Assert.True(builder.Build(new UserSelection { Thd = true }, out error));

            var thd = builder.En50160Data.Thd;
            Assert.Equal(2.5, thd.ThdU1Avg, 6);
            Assert.Equal(Verdict.Satisfied, thd.DayEvalL1);
            Assert.Equal(Verdict.NotSatisfied, thd.DayEvalL2);
            Assert.Equal(Verdict.Satisfied, thd.DayEvalL3);
            Assert.False(builder.En50160Data.Passed);
        }

        [Fact]
        public void VoltageVariations_BandIsTenPercentOfTheNominalVoltage()
        {
            var observation = Observation(DisturbanceCategory.None, Setting()); // 400 V nominal
            var tenMinutes = TimeSpan.FromMinutes(10);
            AddVoltageSeries(observation, Phase.AN, QuantityCharacteristic.RMS, tenMinutes, Values(1008, "400", 0, null));
            AddVoltageSeries(observation, Phase.BN, QuantityCharacteristic.RMS, tenMinutes, Values(1008, "400", 60, "370"));
            AddVoltageSeries(observation, Phase.CN, QuantityCharacteristic.RMS, tenMinutes, Values(1008, "400", 60, "355"));
            var builder = new En50160Builder(new Source(), Monday, Monday.AddDays(7).AddMilliseconds(-1), new List<Observation> { observation });

            string error;
            Assert.True(builder.Build(new UserSelection { VoltageVariations = true }, out error));

            var variations = builder.En50160Data.VoltageVariations;
            Assert.Equal("Satisfied", variations.U1Result1);
            Assert.Equal("Satisfied", variations.U2Result1);
            Assert.Equal("NotSatisfied", variations.U3Result1);
            Assert.Equal("Satisfied", variations.U3Result2);
            Assert.Equal(355, variations.U3MeasuredMin1);
        }
    }
}
