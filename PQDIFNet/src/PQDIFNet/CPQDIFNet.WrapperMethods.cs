using System;
using System.Runtime.InteropServices;

namespace PQDIFNet
{
    /// <summary>
    /// The wrapper methods that the forwarders call. Their bodies called into the native PQDIF library that
    /// was linked into this image and is gone, so each gives the result its siblings give when no file or
    /// record is there: false, -1 for a new index, and no file from New.
    /// </summary>
    public partial class CPQDIFNet
    {
        /// <summary>
        /// A record handle holds the record's address in an int, and the cast turns it back into a
        /// pointer with no lookup.
        /// </summary>
        private unsafe CPQDIF_R_Observation* ValidateObservation(int hRecord)
        {
            return (CPQDIF_R_Observation*)hRecord;
        }

        private unsafe CPQDIF_R_Settings* ValidateSettings(int hRecord)
        {
            return (CPQDIF_R_Settings*)hRecord;
        }

        private unsafe CPQDIF_R_DataSource* ValidateDataSource(int hRecord)
        {
            return (CPQDIF_R_DataSource*)hRecord;
        }

        /// <summary>
        /// Releases the open file; the native constructor that made a new, empty one is gone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool New()
        {
            // Dispose runs first, so IsInitialized reports on the state after m_percont has been
            // cleared.
            this.Dispose(true);
            return this.IsInitialized();
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            // The null check and the clearing below make a second Dispose do nothing instead of
            // deleting twice.
            if (this.m_percont != null)
            {
                Module1.delete((int)this.m_percont);
                this.m_percont = null;
            }
        }

        /// <summary>
        /// No ref argument is written, so each keeps the value the caller passed in; callers must
        /// check the false result before reading them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordGetInfo(int index, ref Guid tagRecordType, ref string nameRecordType, ref int sizeHeader, ref int sizeRecord, ref int posThisRecord, ref int posNextRecord)
        {
            return false;
        }

        /// <summary>
        /// Returns false, so the record is not removed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordDestroy(int index)
        {
            return false;
        }

        /// <summary>
        /// The handle argument stays as passed, so a caller that ignores the false result gets back
        /// its own starting value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordRequestDataSource(int index, ref ulong hRecordDS)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordRequestSettings(int index, ref ulong hRecordSettings)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordRequestObservation(int index, ref ulong hRecordObserv)
        {
            return false;
        }

        /// <summary>
        /// A result of -1 means no record was created; it must never be used as an index.
        /// </summary>
        public int RecordCreateContainer(string language, string title, string subject, string author, string keywords, string comments, string lastSavedBy, string application, string security, string owner, string copyright, string trademark, string notes)
        {
            return -1;
        }

        /// <summary>
        /// Gives -1, the same as the CPQDIFTimeStamp overload, so callers get the same result from
        /// either form.
        /// </summary>
        public int RecordCreateObservation(int indexInsert, string name, double timeCreate, double timeStart, int idTriggerMethod, double timeTriggered, uint[] aidxChannelTrigger)
        {
            return -1;
        }

        public int RecordCreateObservation(int indexInsert, string name, ref CPQDIFTimeStamp timeCreate, ref CPQDIFTimeStamp timeStart, int idTriggerMethod, ref CPQDIFTimeStamp timeTriggered, uint[] aidxChannelTrigger)
        {
            return -1;
        }

        /// <summary>
        /// Gives -1, so no channel definition index exists for later calls to use.
        /// </summary>
        public int DataSourceAddChannelDefn(ulong hRecordDS, string name, int idPhase, Guid idQuantityType)
        {
            return -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool DataSourceGetInfo(ulong hRecordDS, ref Guid idDataSourceType, ref Guid idVendor, ref Guid idEquipment, ref string serialNumberDS, ref string versionDS, ref string nameDS, ref string ownerDS, ref string locationDS, ref string timeZoneDS)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetInfo(ulong hRecordObserv, ref double timeStart, ref string name, ref int countChannels)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetInfo(ulong hRecordObserv, ref CPQDIFTimeStamp timeStart, ref string name, ref int countChannels)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetChannelInfo(ulong hRecordObserv, int idxChannel, ref string name, ref int idPhase, ref Guid idQuantityType, ref int countSeries)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetSeriesInfo(ulong hRecordObserv, int idxChannel, int idxSeries, ref int idQuantityUnits, ref Guid idValueType)
        {
            return false;
        }

        /// <summary>
        /// arValues is left as the caller passed it, not filled or emptied.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetSeriesData(ulong hRecordObserv, int idxChannel, int idxSeries, ref Array arValues)
        {
            return false;
        }

        /// <summary>
        /// Gives -1 whatever is in arValues; no data is stored.
        /// </summary>
        public int ObservationAddSeriesData(ulong hRecordObs, int idxChannel, Array arValues)
        {
            return -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetTriggerInfo(ulong hRecordObserv, ref int idTriggerMethod, ref Array arTriggerChannels, ref double timeTriggered)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetTriggerInfo(ulong hRecordObserv, ref int idTriggerMethod, ref Array arTriggerChannels, ref CPQDIFTimeStamp timeTriggered)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsGetInfo(ulong hRecordSettings, ref double timeEffective, ref double timeInstalled, ref double timeRemoved, ref bool useCal, ref bool useTrans)
        {
            return false;
        }

        /// <summary>
        /// triggerHigh is a pointer that is never written to, like the ref arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SettingsGetChannel(ulong hRecordSettings, int idxChannel, ref int idxChannelDefn, ref int triggerTypeID, ref double fullScale, ref double noiseFloor, ref double triggerLow, double* triggerHigh, ref double triggerRate, ref Array triggerShapeParam)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsGetChanTrans(ulong hRecordSettings, int idxChannel, ref int xdTransformerTypeID, ref double xdSystemSideRatio, ref double xdMonitorSideRatio, ref Array xdFreqResponse)
        {
            return false;
        }

        /// <summary>
        /// Returns false, so nothing is stored for the channel; a later SettingsGetChanTrans also
        /// returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsSetChanTrans(ulong hRecordSettings, int idxChannel, int xdTransformerTypeID, double xdSystemSideRatio, double xdMonitorSideRatio, double[] xdFreqResponse)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsGetChanCal(ulong hRecordSettings, int idxChannel, ref double calTimeSkew, ref double calOffset, ref double calRatio, ref bool calMustUseARCal, ref Array calApplied, ref Array calRecorded)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsSetChanCal(ulong hRecordSettings, int idxChannel, double calTimeSkew, double calOffset, double calRatio, [MarshalAs(UnmanagedType.U1)] bool calMustUseARCal, double[] calApplied, double[] calRecorded)
        {
            return false;
        }

        /// <summary>
        /// Gives false with tagElement and nameTagElement unchanged, and ElementGetVectorData
        /// leaves value as passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ElementGetTag(ulong hElement, ref Guid tagElement, ref string nameTagElement)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ElementGetVectorData(ulong hElement, int index, ref object value)
        {
            return false;
        }
    }
}
