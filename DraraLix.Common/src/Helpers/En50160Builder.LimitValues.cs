/*
 * Fills Model.LimitValues with voltage, unbalance, frequency, THD and flicker thresholds.
 * BuildLimitValues reads the channel definitions, series definitions and channel settings of the
 * first entry in _observations, then picks the first triggered setting for each quantity. It
 * copies that setting's four trigger levels, falling back to constants or to offsets from
 * _nominalVoltage and _nominalFrequency wherever a level is unset. Progress is raised at 0, 50 and
 * 100 percent, and an exception is reported instead of thrown, with false returned.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using App.Markers;
using DraraLix.Common.Classes;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
#endregion
namespace DraraLix.Common.Helpers
{
  /// <summary>
  /// Class that creates a model for freq and voltage limit values -> like in EN50160
  /// </summary>
  public partial class En50160Builder
  {
    /// <summary>
    /// Builds the values
    /// </summary>
    private bool BuildLimitValues()
    {
      // Everything runs inside one try, so after a failure the limits already written stay in
      // place and the method returns false.
      try
      {
        OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

        // Only the first observation is used; with an empty _observations, ElementAt throws and
        // control goes to the catch.
        var channelDefinitions = _observations.ElementAt(0).DataSource.ChannelDefinitions;

        // Flattens the series of every channel into one list so each can be joined back to its
        // channel by ChannelDefinitionId.
        var seriesDefinitions = channelDefinitions.SelectMany(
          channelDefinition => channelDefinition.SeriesDefinitions).ToList();

        var channelSettings = _observations.ElementAt(0).MonitorSetting.ChannelSettings;

        // Pairs each series with its channel by Id, then with the channel setting whose
        // ChannelDefinitionIndex equals that channel's position in channelDefinitions. A channel
        // with several series yields one row per series, and a channel with no matching setting
        // yields none. The query is lazy and only runs at FirstOrDefault.
        var defsJoined =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.Id,
              sd => sd.ChannelDefinitionId,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => (long)channelDefinitions.IndexOf(a.ChannelDefinition),
              cs => cs.ChannelDefinitionIndex,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        // Takes the first voltage channel with a high or low trigger set; a setting that has only
        // the HighHigh or LowLow level is not picked.
        ChannelSetting voltageSetting =
          defsJoined.Where(
            a => (a.BindingDefinition.ChannelDefinition.QuantityMeasured == QuantityMeasured.Voltage) &&
                 (a.ChannelSetting.TriggerHigh.HasValue || a.ChannelSetting.TriggerLow.HasValue))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (voltageSetting == null)
        {
          // Substituting new ChannelSetting() keeps the reads below free of null checks,
          // so every limit then comes from its ?? fallback.
          voltageSetting = new ChannelSetting();
        }

        // Unlike the other voltage limits, the very-high fallback is 0 rather than an offset from
        // nominal.
        Model.LimitValues.VoltageVeryHigh = Convert.ToSingle(voltageSetting.TriggerHighHigh ?? 0);
        // With a nominal voltage of 230 and no triggers set, the fallbacks give 253 for high, 207
        // for low and 195.5 for very low.
        Model.LimitValues.VoltageHigh = Convert.ToSingle(voltageSetting.TriggerHigh ??
                                                                     _nominalVoltage + 23);
        Model.LimitValues.VoltageLow = Convert.ToSingle(voltageSetting.TriggerLow ??
                                                                    _nominalVoltage - 23);
        Model.LimitValues.VoltageVeryLow = Convert.ToSingle(voltageSetting.TriggerLowLow ??
                                                                        (_nominalVoltage - 34.5));
        // Unbalance limits are fixed constants and are not read from any channel setting.
        Model.LimitValues.UnbalanceVeryHigh = 0;
        Model.LimitValues.UnbalanceHigh = 2;
        Model.LimitValues.UnbalanceLow = 0;
        Model.LimitValues.UnbalanceVeryLow = 0;

        // Same join again, but the filter below matches on the series characteristic rather than
        // on the channel's measured quantity.
        var defsJoinedF =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.Id,
              sd => sd.ChannelDefinitionId,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => (long)channelDefinitions.IndexOf(a.ChannelDefinition),
              cs => cs.ChannelDefinitionIndex,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        ChannelSetting frequencySetting =
          defsJoinedF.Where(
            a => (a.BindingDefinition.SeriesDefinition.QuantityCharacteristic == QuantityCharacteristic.Frequency) &&
                 (a.ChannelSetting.TriggerHigh.HasValue || a.ChannelSetting.TriggerLow.HasValue))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (frequencySetting == null)
        {
          frequencySetting = new ChannelSetting();
        }

        // With a nominal frequency of 50 and no triggers set, the fallbacks give 52, 50.5, 49.5
        // and 47.
        Model.LimitValues.FrequencyVeryHigh = Convert.ToSingle(frequencySetting.TriggerHighHigh ??
                                                                         _nominalFrequency + 2);
        Model.LimitValues.FrequencyHigh = Convert.ToSingle(frequencySetting.TriggerHigh ??
                                                                       _nominalFrequency + 0.5F);
        Model.LimitValues.FrequencyLow = Convert.ToSingle(frequencySetting.TriggerLow ??
                                                                      _nominalFrequency - 0.5F);
        Model.LimitValues.FrequencyVeryLow = Convert.ToSingle(frequencySetting.TriggerLowLow ??
                                                                          _nominalFrequency - 3);

        OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

        var defsJoinedNL =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.Id,
              sd => sd.ChannelDefinitionId,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => (long)channelDefinitions.IndexOf(a.ChannelDefinition),
              cs => cs.ChannelDefinitionIndex,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        // Same selection rule as for voltage, matched on series with the TotalThd characteristic.
        ChannelSetting nlSetting =
          defsJoinedNL.Where(
            a => (a.BindingDefinition.SeriesDefinition.QuantityCharacteristic == QuantityCharacteristic.TotalThd) &&
                 (a.ChannelSetting.TriggerHigh.HasValue || a.ChannelSetting.TriggerLow.HasValue))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (nlSetting == null)
        {
          nlSetting = new ChannelSetting();
        }
        Model.LimitValues.ThdVeryHigh = Convert.ToSingle(nlSetting.TriggerHighHigh ?? 0);
        // Without a triggered THD setting, only the high limit gets a nonzero default of 8; the
        // other levels fall back to 0.
        Model.LimitValues.ThdHigh = Convert.ToSingle(nlSetting.TriggerHigh ?? 8);
        Model.LimitValues.ThdLow = Convert.ToSingle(nlSetting.TriggerLow ?? 0);
        Model.LimitValues.ThdVeryLow = Convert.ToSingle(nlSetting.TriggerLowLow ?? 0);

        var defsJoinedFL =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.Id,
              sd => sd.ChannelDefinitionId,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => (long)channelDefinitions.IndexOf(a.ChannelDefinition),
              cs => cs.ChannelDefinitionIndex,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        // Flicker uses the FlickerPLT series; without a matching triggered setting, the high limit
        // defaults to 1 and the rest to 0.
        ChannelSetting flickerSetting =
          defsJoinedFL.Where(
            a => (a.BindingDefinition.SeriesDefinition.QuantityCharacteristic == QuantityCharacteristic.FlickerPLT) &&
                 (a.ChannelSetting.TriggerHigh.HasValue || a.ChannelSetting.TriggerLow.HasValue))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (flickerSetting == null)
        {
          flickerSetting = new ChannelSetting();
        }
        Model.LimitValues.FlickerVeryHigh = Convert.ToSingle(flickerSetting.TriggerHighHigh ?? 0);
        Model.LimitValues.FlickerHigh = Convert.ToSingle(flickerSetting.TriggerHigh ?? 1);
        Model.LimitValues.FlickerLow = Convert.ToSingle(flickerSetting.TriggerLow ?? 0);
        Model.LimitValues.FlickerVeryLow = Convert.ToSingle(flickerSetting.TriggerLowLow ?? 0);

        OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));

        return true;
      }
      catch (Exception ex)
      {
        // The error goes to the event aggregator when one is set; otherwise it is appended to
        // _errorBuilder.
        if (eventAggregator != null)
        {
          eventAggregator.PublicError(MethodBase.GetCurrentMethod().Name, ex);
        }
        else
        {
          // Concatenating the MethodBase uses its ToString form, the method signature, instead of
          // the bare name used above, followed by catalog message 2065 and the exception text.
          _errorBuilder.AppendLine(string.Concat(MethodBase.GetCurrentMethod(), MessageCatalog.GetMessage(2065), ex.Message));
        }
      }

      // Reached only after an exception has been caught.
      return false;
    }
  }
}
