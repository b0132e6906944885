/*
 * Holds the inputs and results of a report builder fed with a source, a start and end date and a
 * list of observations. Both constructors pass these to Initialize, which checks the observation
 * list, stores the inputs in fields and then calls InitValues and Initialize(source), in that
 * order. One constructor also requires an event aggregator; the other leaves it unset for use
 * without a GUI. The built results are exposed through En50160Data and DataTables, whose accessors
 * report any exception to ExceptionLogger and rethrow it.
 */
using App.Markers;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {

        /// <summary>
        /// These defaults come from field initializers, so they are already set when a constructor
        /// calls Initialize.
        /// </summary>
        double _nominalVoltage = 230;
        double _nominalFrequency = 50;

        /// <summary>
        /// Readonly and assigned only in the aggregator constructor, so it stays null when the
        /// GUI-less constructor is used.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        private Source _source;
        private List<Observation> _observations;
        private DateTime _startDate, _endDate;
        private int _numberOfDays;

        private int _expectedNumberOfRecordsPer10Minutes;
        private int _expectedNumberOfRecordsPer10Seconds;
        private int _expectedNumberOfRecordsPer2Hours;

        private double _nominalCurrent;
        private SettingPhysicalConnection _physicalConnection;

        private string _convSep1, _convSep2;

        private List<TimestampValuePair> _powerFrequency, _powerFrequencyX, _powerFrequencyY,
            _voltageVariationsU1, _voltageVariationsU2, _voltageVariationsU3,
            _flickerU1, _flickerU2, _flickerU3,
            _voltageUnbalance,
            thdVoltagePhase1, thdVoltagePhase2, thdVoltagePhase3,
            _harmonicsU1, _harmonicsU2, _harmonicsU3;

        private List<KeyValuePair<double, double>> _harmonicsMeanList, _harmonicsMaxList;

        private List<TimestampValuePair> _interharmonicsU1, _interharmonicsU2, _interharmonicsU3;
        private List<KeyValuePair<double, double>> _interharmonicsMeanList, _interharmonicsMaxList;

        private StringBuilder _errorBuilder;

        private bool _traceEnabled;

        private bool _isCbmPqDevice;

        private PropertyChangedEventHandler propertyChangedHandler;
        private ProgressChangedEventHandler mainProgressChangedHandlers;
        private ProgressChangedEventHandler secondaryProgressHandler;

        public En50160Builder(IEventAggregator ag, Source source, DateTime startDate, DateTime endDate, List<Observation> observations)
        {
            // The aggregator is checked before Initialize runs, so a null aggregator fails before
            // any input is stored.
            if (ag == null)
                throw new ArgumentNullException(Res.Get(StrId.SMARTEN50160BUILDER_EVENTAGGREGATOR_NULL));
            eventAggregator = ag;
            Initialize(source, startDate, endDate, observations);
            // This trace runs after Initialize, so it uses whatever value _traceEnabled has by
            // then; the field defaults to false.
            if (_traceEnabled)
                SimpleLogHelper.Trace(Res.Get(StrId.SMARTEN50160BUILDER_BEFOREENDBUILDING));
        }

        /// <summary>
        /// Constructor to allow use without GUI
        /// </summary>
        public En50160Builder(Source source, DateTime startDate, DateTime endDate, List<Observation> observations)
        {
            // No aggregator is passed here, so eventAggregator keeps its default of null.
            Initialize(source, startDate, endDate, observations);
            if (_traceEnabled)
                SimpleLogHelper.Trace(Res.Get(StrId.SMARTEN50160BUILDER_BEFOREENDBUILDING));
        }

        #region outside usage properties
        private En50160 en50160Result;
        /// <summary>
        /// Returns whatever was last assigned, which is null until a value is set.
        /// </summary>
        public En50160 En50160Data
        {
            get
            {
                try
                {
                    return en50160Result;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.ReportException(ex, this);
                    throw;
                }
            }
            // If the assignment throws, the incoming value is passed to ExceptionLogger along with
            // the exception, and the bare throw keeps the original stack trace.
            set
            {
                try
                {
                    en50160Result = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.ReportException(ex, this, value);
                    throw;
                }
            }
        }

        private DataSet dataSetResult;
        /// <summary>
        /// Like En50160Data, this returns null until a DataSet has been assigned.
        /// </summary>
        public DataSet DataTables
        {
            get
            {
                try
                {
                    return dataSetResult;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.ReportException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    dataSetResult = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.ReportException(ex, this, value);
                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        /// Any exception here, including the validation errors, is reported with all four arguments
        /// and then rethrown.
        /// </summary>
        void Initialize(Source source, DateTime startDate, DateTime endDate, List<Observation> observations)
        {
            try
            {
                if (observations == null)
                    throw new ArgumentNullException(Res.Get(StrId.SMARTEN50160BUILDER_OBSERVATIONS_NULL));
                // A null list throws ArgumentNullException and an empty list throws
                // ArgumentException, so callers can tell the two cases apart by the exception
                // type.
                if (observations.Count() == 0)
                    throw new ArgumentException(Res.Get(StrId.SMARTEN50160BUILDER_OBSERVATIONS_COUNT_ZERO));

                // The fields are stored only after validation passes, so a rejected call leaves
                // them unchanged.
                _source = source;
                _startDate = startDate;
                _endDate = endDate;
                _observations = observations;

                // The fields are assigned first so that InitValues and the next call can read
                // them.
                this.InitValues();

                // The one-argument Initialize overload runs last, after InitValues.
                this.Initialize(source);
            }
            catch (Exception ex)
            {
                ExceptionLogger.ReportException(ex, this, source, startDate, endDate, observations);
                throw;
            }
        }

    }
}
