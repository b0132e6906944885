#region Using Directives
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using App.Markers;
using DraraLix.Common.Classes;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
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
      try
      {
        OnProgressChanged(new ProgressChangedEventArgs(0, null));

        // Only the first observation supplies definitions and settings; ElementAt throws on an
        // empty collection, which ends in the catch and a false result.
        var channelDefinitions = _observations.ElementAt(0).ChannelDefinitions.ToObservableCollection();

        var seriesDefinitions = channelDefinitions.SelectMany(
          channelDefinition => channelDefinition.SeriesDefinitions).ToList();

        var channelSettings = _observations.ElementAt(0).ChannelSettings;

        // Pairs each channel definition with series definitions and then channel settings by
        // matching IDs; an empty observation or an ID with no match simply yields no rows, which
        // the null fallback below covers.
        var defsJoined =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.ChannelDefinitionID,
              sd => sd.SeriesDefinitionID,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => a.ChannelDefinition.ChannelDefinitionID,
              cs => cs.ChannelSettingID,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        // Only a setting flagged Selected counts, and only the first match is used when several
        // voltage series qualify.
        ChannelSetting voltageSetting =
          defsJoined.Where(
            a => (a.BindingDefinition.SeriesDefinition.SDType == SeriesDefinitionType.Voltage) &&
                 (a.ChannelSetting.Selected))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (voltageSetting == null)
        {
          // Substituting Constants.NullChannelSetting keeps the reads below free of null checks,
          // so every limit then comes from its ?? fallback.
          voltageSetting = Constants.NullChannelSetting;
        }

        Model.LimitValues.VoltageNominalOscillation = Convert.ToSingle(voltageSetting.NorminalNominalOscillation ?? 0);
        // Each limit is taken from the selected voltage setting when stored, else derived from
        // _nominalVoltage; for a nominal of 230 the fallbacks are 253 short, 207 long and 195.5
        // critical, while the nominal limit falls back to 0.
        Model.LimitValues.VoltageShortOscillation = Convert.ToSingle(voltageSetting.ShortNominalOscillation ??
                                                                     _nominalVoltage + 23);
        Model.LimitValues.VoltageLongOscillation = Convert.ToSingle(voltageSetting.LongNominalOscillation ??
                                                                    _nominalVoltage - 23);
        Model.LimitValues.VoltageCriticalOscillation = Convert.ToSingle(voltageSetting.NorminalCriticalOscillation ??
                                                                        (_nominalVoltage - 34.5));
        // Unbalance limits are never read from a channel setting; they are always these fixed
        // values, with only the short limit nonzero.
        Model.LimitValues.UnbalanceNominalOscillation = 0;
        Model.LimitValues.UnbalanceShortOscillation = 2;
        Model.LimitValues.UnbalanceLongOscillation = 0;
        Model.LimitValues.UnbalanceCriticalOscillation = 0;

        // The same join is rebuilt per quantity, so each lookup differs only in the SDType it
        // filters on.
        var defsJoinedF =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.ChannelDefinitionID,
              sd => sd.SeriesDefinitionID,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => a.ChannelDefinition.ChannelDefinitionID,
              cs => cs.ChannelSettingID,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        ChannelSetting frequencySetting =
          defsJoinedF.Where(
            a => (a.BindingDefinition.SeriesDefinition.SDType == SeriesDefinitionType.Frequency) &&
                 (a.ChannelSetting.Selected))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (frequencySetting == null)
        {
          frequencySetting = Constants.NullChannelSetting;
        }

        // Frequency fallbacks are offsets from _nominalFrequency; for 50 they give 52 nominal,
        // 50.5 short, 49.5 long and 47 critical.
        Model.LimitValues.FrequencyNominalOscillation = Convert.ToSingle(frequencySetting.NorminalNominalOscillation ??
                                                                         _nominalFrequency + 2);
        Model.LimitValues.FrequencyShortOscillation = Convert.ToSingle(frequencySetting.ShortNominalOscillation ??
                                                                       _nominalFrequency + 0.5F);
        Model.LimitValues.FrequencyLongOscillation = Convert.ToSingle(frequencySetting.LongNominalOscillation ??
                                                                      _nominalFrequency - 0.5F);
        Model.LimitValues.FrequencyCriticalOscillation = Convert.ToSingle(frequencySetting.NorminalCriticalOscillation ??
                                                                          _nominalFrequency - 3);

        // Progress is reported at 0, 50 and 100 only, so listeners see no finer steps.
        OnProgressChanged(new ProgressChangedEventArgs(50, null));

        var defsJoinedNL =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.ChannelDefinitionID,
              sd => sd.SeriesDefinitionID,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => a.ChannelDefinition.ChannelDefinitionID,
              cs => cs.ChannelSettingID,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        ChannelSetting nlSetting =
          defsJoinedNL.Where(
            a => (a.BindingDefinition.SeriesDefinition.SDType == SeriesDefinitionType.Param) &&
                 (a.ChannelSetting.Selected))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (nlSetting == null)
        {
          nlSetting = Constants.NullChannelSetting;
        }
        // Param and flicker limits have constant fallbacks rather than nominal-based ones; only
        // the short limits default to nonzero values, 8 and 1.
        Model.LimitValues.ParamNominalOscillation = Convert.ToSingle(nlSetting.NorminalNominalOscillation ?? 0);
        Model.LimitValues.ParamShortOscillation = Convert.ToSingle(nlSetting.ShortNominalOscillation ?? 8);
        Model.LimitValues.ParamLongOscillation = Convert.ToSingle(nlSetting.LongNominalOscillation ?? 0);
        Model.LimitValues.ParamCriticalOscillation = Convert.ToSingle(nlSetting.NorminalCriticalOscillation ?? 0);

        var defsJoinedFL =
          channelDefinitions.Join(seriesDefinitions,
              cd => cd.ChannelDefinitionID,
              sd => sd.SeriesDefinitionID,
              (cd, sd) => new { ChannelDefinition = cd, SeriesDefinition = sd })
            .Join(channelSettings,
              a => a.ChannelDefinition.ChannelDefinitionID,
              cs => cs.ChannelSettingID,
              (a, cs) => new { BindingDefinition = a, ChannelSetting = cs });

        ChannelSetting flickerSetting =
          defsJoinedFL.Where(
            a => (a.BindingDefinition.SeriesDefinition.SDType == SeriesDefinitionType.Flicker) &&
                 (a.ChannelSetting.Selected))
            .Select(a => a.ChannelSetting).FirstOrDefault();

        if (flickerSetting == null)
        {
          flickerSetting = Constants.NullChannelSetting;
        }
        Model.LimitValues.FlickerNominalOscillation = Convert.ToSingle(flickerSetting.NorminalNominalOscillation ?? 0);
        Model.LimitValues.FlickerShortOscillation = Convert.ToSingle(flickerSetting.ShortNominalOscillation ?? 1);
        Model.LimitValues.FlickerLongOscillation = Convert.ToSingle(flickerSetting.LongNominalOscillation ?? 0);
        Model.LimitValues.FlickerCriticalOscillation = Convert.ToSingle(flickerSetting.NorminalCriticalOscillation ?? 0);

        OnProgressChanged(new ProgressChangedEventArgs(100, null));

        return true;
      }
      catch (Exception ex)
      {
        // An error is published when an event aggregator exists; otherwise it is appended to the
        // error text so it is not lost.
        if (eventAggregator != null)
        {
          eventAggregator.PublishError(MethodBase.GetCurrentMethod(), ex);
        }
        else
        {
          _errorBuilder.AppendLine(string.Concat(MethodBase.GetCurrentMethod(), MessageCatalog.GetMessage(2065), ex.Message));
        }
      }

      // Reached only after an exception, so false always means the model may hold a partly filled
      // set of limits.
      return false;
    }
  }
}
