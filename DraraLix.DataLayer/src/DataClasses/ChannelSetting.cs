namespace DraraLix.DataLayer.DataClasses
{
    using DraraLix.DataLayer.Helpers;
    using System;
    using System.ComponentModel;
    using System.Linq;

    public class ChannelSetting : BaseDataClass
    {
        public ChannelSetting()
        {
        }

        #region Properties
        private Guid _fileId;
        public virtual Guid FileId
        {
            get { return _fileId; }
            set { SetProperty(ref _fileId, value, "FileId"); }
        }
        private long _containerId;
        public virtual long ContainerId
        {
            get { return _containerId; }
            set { SetProperty(ref _containerId, value, "ContainerId"); }
        }
        private long _dataSourceId;
        public virtual long DataSourceId
        {
            get { return _dataSourceId; }
            set { SetProperty(ref _dataSourceId, value, "DataSourceId"); }
        }

        private long _monitorSettingsId;
        public virtual long MonitorSettingsId
        {
            get { return _monitorSettingsId; }
            set { SetProperty(ref _monitorSettingsId, value, "MonitorSettingsId"); }
        }
        private long _id;
        public virtual long Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "Id"); }
        }

        private double[] _calApplied;
        public virtual double[] CalApplied
        {
            get
            {
                if (string.IsNullOrEmpty(CalAppliedString))
                    return new double[0];
                return (CalAppliedString.Split(';').Select(double.Parse).ToArray());
            }
            set
            {
                if (_calApplied == value)
                    return;
                _calApplied = value;
                CalAppliedString = string.Join(";", _calApplied.Select(p => p.ToString()).ToArray());

                RaisePropertyChanged(() => CalApplied);
                RaisePropertyChanged(() => CalAppliedString);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string CalAppliedString { get; set; }

        private bool? _calMustUseARCal;
        public virtual bool? CalMustUseARCal
        {
            get { return _calMustUseARCal; }
            set { SetProperty(ref _calMustUseARCal, value, "CalMustUseARCal"); }
        }
        private double? _calOffset;
        public virtual double? CalOffset
        {
            get { return _calOffset; }
            set { SetProperty(ref _calOffset, value, "CalOffset"); }
        }
        private double? _calRatio;
        public virtual double? CalRatio
        {
            get { return _calRatio; }
            set { SetProperty(ref _calRatio, value, "CalRatio"); }
        }
        private double[] _calRecorded;
        public virtual double[] CalRecorded
        {
            get { 
                if (string.IsNullOrEmpty(CalRecordedString))
                    return new double[0];
                var tokens = CalRecordedString.Split(';');
                return Array.ConvertAll(tokens, double.Parse);
            }
            set
            {
                if (_calRecorded == value)
                    return;
                _calRecorded = value;
                CalRecordedString = string.Join(";", _calRecorded.Select(p => p.ToString()).ToArray());

                RaisePropertyChanged(() => CalRecorded);
                RaisePropertyChanged(() => CalRecordedString);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string CalRecordedString { get; set; }

        private double? _calTimeSkew;
        public virtual double? CalTimeSkew
        {
            get { return _calTimeSkew; }
            set { SetProperty(ref _calTimeSkew, value, "CalTimeSkew"); }
        }
        private long _channelDefinitionIndex;
        public virtual long ChannelDefinitionIndex
        {
            get { return _channelDefinitionIndex; }
            set { SetProperty(ref _channelDefinitionIndex, value, "ChannelDefinitionIndex"); }
        }
        private double? _fullScale;
        public virtual double? FullScale
        {
            get { return _fullScale; }
            set { SetProperty(ref _fullScale, value, "FullScale"); }
        }
        private double? _noiseFloor;
        public virtual double? NoiseFloor
        {
            get { return _noiseFloor; }
            set { SetProperty(ref _noiseFloor, value, "NoiseFloor"); }
        }
        private double? _triggerDeadBand;
        public virtual double? TriggerDeadBand
        {
            get { return _triggerDeadBand; }
            set { SetProperty(ref _triggerDeadBand, value, "TriggerDeadBand"); }
        }
        private double? _triggerHigh;
        public virtual double? TriggerHigh
        {
            get { return _triggerHigh; }
            set { SetProperty(ref _triggerHigh, value, "TriggerHigh"); }
        }
        private double? _triggerHighHigh;
        public virtual double? TriggerHighHigh
        {
            get { return _triggerHighHigh; }
            set { SetProperty(ref _triggerHighHigh, value, "TriggerHighHigh"); }
        }
        private double? _triggerLow;
        public virtual double? TriggerLow
        {
            get { return _triggerLow; }
            set { SetProperty(ref _triggerLow, value, "TriggerLow"); }
        }
        private double? _triggerLowLow;
        public virtual double? TriggerLowLow
        {
            get { return _triggerLowLow; }
            set { SetProperty(ref _triggerLowLow, value, "TriggerLowLow"); }
        }
        private double? _triggerRate;
        public virtual double? TriggerRate
        {
            get { return _triggerRate; }
            set { SetProperty(ref _triggerRate, value, "TriggerRate"); }
        }
        private double[] _triggerShapeParam;
        public virtual double[] TriggerShapeParam
        {
            get {
                if (string.IsNullOrEmpty(TriggerShapeParamString))
                    return new double[0];
                var tokens = TriggerShapeParamString.Split(';');
                return Array.ConvertAll(tokens, double.Parse);
            }
            set
            {
                if (_triggerShapeParam == value)
                    return;
                _triggerShapeParam = value;
                TriggerShapeParamString = string.Join(";", _triggerShapeParam.Select(p => p.ToString()).ToArray());

                RaisePropertyChanged(() => TriggerShapeParam);
                RaisePropertyChanged(() => TriggerShapeParamString);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string TriggerShapeParamString { get; set; }

        private TriggerType? _triggerType;
        public virtual TriggerType? TriggerType
        {
            get { return _triggerType; }
            set { SetProperty(ref _triggerType, value, "TriggerType"); }
        }
        private double[] _xdFrequencyResponse;
        public virtual double[] XDFrequencyResponse
        {
            get {
                if (string.IsNullOrEmpty(XDFrequencyResponseString))
                    return new double[0];
                var tokens = XDFrequencyResponseString.Split(';');
                return Array.ConvertAll(tokens, double.Parse);
            }
            set
            {
                if (_xdFrequencyResponse == value)
                    return;
                _xdFrequencyResponse = value;
                XDFrequencyResponseString = string.Join(";", _xdFrequencyResponse.Select(p => p.ToString()).ToArray());

                RaisePropertyChanged(() => XDFrequencyResponse);
                RaisePropertyChanged(() => XDFrequencyResponseString);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string XDFrequencyResponseString { get; set; }

        private double? _xdMonitorSideRatio;
        public virtual double? XDMonitorSideRatio
        {
            get { return _xdMonitorSideRatio; }
            set { SetProperty(ref _xdMonitorSideRatio, value, "XDMonitorSideRatio"); }
        }
        private double? _xdSystemSideRatio;
        public virtual double? XDSystemSideRatio
        {
            get { return _xdSystemSideRatio; }
            set { SetProperty(ref _xdSystemSideRatio, value, "XDSystemSideRatio"); }
        }
        private XDTransformerType? _xdTransformerType;
        public virtual XDTransformerType? XDTransformerType
        {
            get { return _xdTransformerType; }
            set { SetProperty(ref _xdTransformerType, value, "XDTransformerType"); }
        }
        public virtual string LastEditor { get; set; }
        public virtual DateTime LastEditDate { get; set; }
        #endregion

        #region Relationships
        public virtual MonitorSetting MonitorSetting { get; set; }
        #endregion

        #region Exception Handling

        public override string this[string columnName]
        {
            get { return null; }
        }
        #endregion


    }
}
