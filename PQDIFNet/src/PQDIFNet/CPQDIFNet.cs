/*
 * Wraps a native PQDIF flat-file object for managed callers. CPQDIFNet keeps one pointer to it in
 * m_percont and routes the file operations through Module1 functions, returning a fallback value
 * (false, 0, -1 or null) when no file is attached. Records, collections and elements travel as
 * UInt64 handles that hold native pointer values; methods narrow them to int and cast back to a
 * pointer, most of them validating first through the ValidateX helpers. Many methods with a 2
 * suffix forward their arguments unchanged to a same-named method of the partial class.
 * CPQDIFTimeStamp carries a day and seconds pair that folds into one double, and CPQDIFNetGUID
 * exposes a table of static tag values.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;


namespace PQDIFNet
{
    /// <summary>
    /// Every field here is static and typed as System.ValueType, so any value stored in one is
    /// boxed, and a reader must unbox it or compare it as the concrete type it holds.
    /// </summary>
    public class CPQDIFNetGUID
    {

        public static System.ValueType guidRecordSignaturePQDIF;
        public static System.ValueType tagBlank;
        public static System.ValueType tagContainer;
        public static System.ValueType tagRecDataSource;
        public static System.ValueType tagRecMonitorSettings;
        public static System.ValueType tagRecObservation;
        public static System.ValueType tagVersionInfo;
        public static System.ValueType tagFileName;
        public static System.ValueType tagCreation;
        public static System.ValueType tagLastSaved;
        public static System.ValueType tagTimesSaved;
        public static System.ValueType tagLanguage;
        public static System.ValueType tagTitle;
        public static System.ValueType tagSubject;
        public static System.ValueType tagAuthor;
        public static System.ValueType tagKeywords;
        public static System.ValueType tagComments;
        public static System.ValueType tagLastSavedBy;
        public static System.ValueType tagApplication;
        public static System.ValueType tagSecurity;
        public static System.ValueType tagOwner;
        public static System.ValueType tagCopyright;
        public static System.ValueType tagTrademarks;
        public static System.ValueType tagNotes;
        public static System.ValueType tagCompressionStyleID;
        public static System.ValueType tagCompressionAlgorithmID;
        public static System.ValueType tagCompressionChecksum;
        public static System.ValueType tagName;
        public static System.ValueType tagAddress1;
        public static System.ValueType tagAddress2;
        public static System.ValueType tagCity;
        public static System.ValueType tagState;
        public static System.ValueType tagPostalCode;
        public static System.ValueType tagCountry;
        public static System.ValueType tagPhoneVoice;
        public static System.ValueType tagPhoneFAX;
        public static System.ValueType tagEMail;
        public static System.ValueType tagDataSourceTypeID;
        public static System.ValueType tagVendorID;
        public static System.ValueType tagEquipmentID;
        public static System.ValueType tagCustomSourceInfo;
        public static System.ValueType tagSerialNumberDS;
        public static System.ValueType tagVersionDS;
        public static System.ValueType tagNameDS;
        public static System.ValueType tagOwnerDS;
        public static System.ValueType tagLocationDS;
        public static System.ValueType tagTimeZoneDS;
        public static System.ValueType tagCoordinatesDS;
        public static System.ValueType tagChannelDefns;
        public static System.ValueType tagInstrumentTypeID;
        public static System.ValueType tagInstrumentModelName;
        public static System.ValueType tagInstrumentModelNumber;
        public static System.ValueType tagOneChannelDefn;
        public static System.ValueType tagChannelName;
        public static System.ValueType tagPhaseID;
        public static System.ValueType tagOtherChannelIdentifier;
        public static System.ValueType tagGroupName;
        public static System.ValueType tagQuantityTypeID;
        public static System.ValueType tagQuantityMeasuredID;
        public static System.ValueType tagPhysicalChannel;
        public static System.ValueType tagQuantityName;
        public static System.ValueType tagPrimarySeriesIdx;
        public static System.ValueType tagSeriesDefns;
        public static System.ValueType tagOneSeriesDefn;
        public static System.ValueType tagValueTypeID;
        public static System.ValueType tagQuantityUnitsID;
        public static System.ValueType tagQuantityCharacteristicID;
        public static System.ValueType tagQuantitySignificantDigitsID;
        public static System.ValueType tagQuantityResolutionID;
        public static System.ValueType tagStorageMethodID;
        public static System.ValueType tagValueTypeName;
        public static System.ValueType tagHintGreekPrefixID;
        public static System.ValueType tagHintPreferredUnitsID;
        public static System.ValueType tagHintDefaultDisplayID;
        public static System.ValueType tagProbInterval;
        public static System.ValueType tagProbPercentile;
        public static System.ValueType tagSeriesNominalQuantity;
        public static System.ValueType tagEffective;
        public static System.ValueType tagTimeInstalled;
        public static System.ValueType tagTimeRemoved;
        public static System.ValueType tagUseCalibration;
        public static System.ValueType tagUseTransducer;
        public static System.ValueType tagChannelSettingsArray;
        public static System.ValueType tagNominalFrequency;
        public static System.ValueType tagSettingPhysicalConnection;
        public static System.ValueType tagOneChannelSetting;
        public static System.ValueType tagChannelDefnIdx;
        public static System.ValueType tagTriggerTypeID;
        public static System.ValueType tagFullScale;
        public static System.ValueType tagNoiseFloor;
        public static System.ValueType tagTriggerShapeParam;
        public static System.ValueType tagXDTransformerTypeID;
        public static System.ValueType tagXDSystemSideRatio;
        public static System.ValueType tagXDMonitorSideRatio;
        public static System.ValueType tagXDFrequencyResponse;
        public static System.ValueType tagCalTimeSkew;
        public static System.ValueType tagCalOffset;
        public static System.ValueType tagCalRatio;
        public static System.ValueType tagCalMustUseARCal;
        public static System.ValueType tagCalApplied;
        public static System.ValueType tagCalRecorded;
        public static System.ValueType tagTriggerHighHigh;
        public static System.ValueType tagTriggerHigh;
        public static System.ValueType tagTriggerLow;
        public static System.ValueType tagTriggerLowLow;
        public static System.ValueType tagTriggerDeadBand;
        public static System.ValueType tagTriggerRate;
        public static System.ValueType tagObservationName;
        public static System.ValueType tagTimeCreate;
        public static System.ValueType tagTimeStart;
        public static System.ValueType tagTriggerMethodID;
        public static System.ValueType tagTimeTriggered;
        public static System.ValueType tagChannelTriggerIdx;
        public static System.ValueType tagObservationSerial;
        public static System.ValueType tagObservationAggregationSerial;
        public static System.ValueType tagDisturbanceCategoryID;
        public static System.ValueType tagChannelInstances;
        public static System.ValueType tagCharactDisturbDirection;
        public static System.ValueType tagCharactDisturbDirectionQuality;
        public static System.ValueType tagOneChannelInst;
        public static System.ValueType tagCharactDuration;
        public static System.ValueType tagSeriesInstances;
        public static System.ValueType tagCharactMagnitude;
        public static System.ValueType tagCharactFrequency;
        public static System.ValueType tagChanTriggerModuleInfo;
        public static System.ValueType tagChanTriggerModuleName;
        public static System.ValueType tagCrossTriggerDeviceName;
        public static System.ValueType tagCrossTriggerChanIdx;
        public static System.ValueType tagChanTriggerTypeID;
        public static System.ValueType tagChannelFrequency;
        public static System.ValueType tagChannelGroupID;
        public static System.ValueType tagOneSeriesInstance;
        public static System.ValueType tagSeriesBaseQuantity;
        public static System.ValueType tagSeriesScale;
        public static System.ValueType tagSeriesOffset;
        public static System.ValueType tagSeriesShareChannelIdx;
        public static System.ValueType tagSeriesShareSeriesIdx;
        public static System.ValueType tagSeriesValues;

        /// <summary>
        /// The constructor is empty and no field is per-instance, so creating an instance is never
        /// needed to reach the tags and sets none of them.
        /// </summary>
        public CPQDIFNetGUID()
        {
        }
    }
    /// <summary>
    /// A timestamp kept as a whole day count plus a seconds part, which ToOADate folds into one
    /// double; as a struct it is copied on assignment, so the observation methods take it by ref to
    /// work on the caller's own value.
    /// </summary>
    public struct CPQDIFTimeStamp : IDisposable
    {
        /// days past 12/30/1899
        private int m_day;

        /// <summary>
        /// Seconds added on top of m_day; no range is enforced, so 90000 seconds adds a little more
        /// than one whole day to the ToOADate result.
        /// </summary>
        private double m_sec;

        public int day
        {
            get
            {
                return m_day;
            }
            set
            {
                m_day = value;
                return;
            }
        }

        public double sec
        {
            get
            {
                return m_sec;
            }
            set
            {
                m_sec = value;
                return;
            }
        }

        /// <summary>
        /// The seconds become a fraction of a 86400-second day and are added to the day count, for
        /// example day 2 and sec 43200 give 43200 / 86400 + 2 = 2.5, the same scale
        /// DateTime.FromOADate reads, with the fraction as time of day.
        /// </summary>
        public double ToOADate()
        {
            return m_sec / 86400.0 + m_day;
        }

        /// <summary>
        /// The struct holds only two numbers, so Dispose has nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }


    public partial class CPQDIFNet : IDisposable
    {

        /// <summary>
        /// Native flat-file object the file-level members act on; null means no file is attached,
        /// and those members test it before calling into Module1.
        /// </summary>
        private unsafe CPQDIF_PC_FlatFile* m_percont;

        /// <summary>
        /// Reports whether a native flat file is attached; the result is marshalled as a one-byte
        /// bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool IsInitialized()
        {
            return m_percont != null ? true : false;
        }

        /// <summary>
        /// Turns an int handle straight into an element pointer: the handle's value is the
        /// element's address, and a zero handle yields null.
        /// </summary>
        private unsafe CPQDIF_Element* ValidateElement(int hElement)
        {
            return (CPQDIF_Element*)hElement;
        }

        /// <summary>
        /// Copies the native file name into a managed string, or returns null when no file is
        /// attached or the character pointer is null.
        /// </summary>
        public virtual unsafe string FlatFileName
        {
            get
            {
                sbyte* chars;
                std.StringData* name;
                CPQDIF_PC_FlatFile* file;
                string str = null;
                file = this.m_percont;
                if (file != null)
                {
                    // The name string sits 32 bytes into the native flat-file object, so this read
                    // depends on that object's layout.
                    name = (std.StringData*)((byte*)file + 32);
                    // The int at offset 20 of the string decides where its characters live: at 16
                    // or more, the first 4 bytes hold a pointer to them; below 16, the characters
                    // sit inline in the string's own bytes.
                    if (16u <= (uint)(*(int*)((byte*)name + 20)))
                    {
                        chars = (sbyte*)(*(int*)name);
                    }
                    else
                    {
                        chars = (sbyte*)name;
                    }
                    if (chars != null)
                    {
                        // Copies bytes up to the first zero byte, so the managed string does not
                        // refer to the native buffer afterwards.
                        str = new string(chars);
                    }
                }
                return str;
            }
        }

        /// <summary>
        /// With no file attached, reads return 0 and writes are dropped without notice, so a value
        /// set before a file exists is lost.
        /// </summary>
        public virtual unsafe int CompressionAlgorithm
        {
            get
            {
                int num;
                CPQDIF_PC_FlatFile* file;
                num = 0;
                file = this.m_percont;
                if (file != null)
                {
                    num = Module1.FlatFileGetCompressionAlgorithm(file);
                }
                return num;
            }
            set
            {
                CPQDIF_PC_FlatFile* file;
                file = this.m_percont;
                if (file != null)
                {
                    Module1.FlatFileSetCompressionAlgorithm(file, value);
                }
                return;
            }
        }

        public virtual unsafe bool CanWriteIncremental
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                CPQDIF_PC_FlatFile* file;
                file = this.m_percont;
                if (file != null)
                {
                    Module1.FlatFileCanWriteIncremental(file);
                }
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as CompressionAlgorithm: reads give 0 and writes are dropped
        /// while no flat file is attached.
        /// </summary>
        public virtual unsafe int CompressionStyle
        {
            get
            {
                int num;
                CPQDIF_PC_FlatFile* file;
                num = 0;
                file = this.m_percont;
                if (file != null)
                {
                    num = Module1.FlatFileGetCompressionStyle(file);
                }
                return num;
            }
            set
            {
                CPQDIF_PC_FlatFile* file;
                file = this.m_percont;
                if (file != null)
                {
                    Module1.FlatFileSetCompressionStyle(file, value);
                }
                return;
            }
        }

        /// <summary>
        /// The result is false both when no file is attached and when the native read reports
        /// failure, and the caller cannot tell which of the two happened.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Read()
        {
            CPQDIF_PC_FlatFile* file;
            bool flag;
            flag = false;
            file = this.m_percont;
            if (file != null)
            {
                flag = Module1.FlatFileRead(file);
            }
            return flag;
        }

        /// <summary>
        /// Close has no logic of its own; its result is whatever New returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Close()
        {
            return this.New();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CollectionInsertEntry(System.UInt64 hCollection, System.Int32 indexToInsert, System.UInt64 pElement)
        {
            return default(bool);
        }

        /// <summary>
        /// Returns false without writing when no flat file is attached; otherwise it passes back
        /// the native write's result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool WriteNew()
        {
            CPQDIF_PC_FlatFile* file;
            bool flag;
            flag = false;
            file = m_percont;
            if (file != null)
            {
                flag = Module1.FlatFileWriteNew(file);
            }
            return flag;
        }

        /// <summary>
        /// Uses the same guard as WriteNew but calls the native incremental write.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool WriteIncremental()
        {
            CPQDIF_PC_FlatFile* file;
            bool flag;
            flag = false;
            file = m_percont;
            if (file != null)
            {
                flag = Module1.FlatFileWriteIncremental(file);
            }
            return flag;
        }

        /// <summary>
        /// value is taken by ref but only read and passed on by value, so the caller's variable
        /// never changes; the method returns false when the handle does not validate as an
        /// observation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ObservationSetSeriesBaseQty(System.UInt64 hRecordObserv, int idxChannel, int idxSeries, ref double value)
        {
            CPQDIF_R_Observation* observation;
            bool flag;
            flag = false;
            observation = this.ValidateObservation((int)hRecordObserv);
            if (observation != null)
            {
                flag = Module1.ObservationSetSeriesBaseQuantity(observation, idxChannel, idxSeries, value);
            }
            return flag;
        }

        /// <summary>
        /// Nothing is freed here: true means only that the handle validated as a data source, and
        /// false means it did not.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RecordReleaseDataSource(System.UInt64 hRecordDS)
        {
            bool flag;
            flag = false;
            if (this.ValidateDataSource((int)hRecordDS) != null)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Passes the array to ObservationAddSeriesData unchanged; no conversion to double happens
        /// in this method.
        /// </summary>
        public int ObservationAddSeriesDouble(System.UInt64 hRecordObs, int idxChannel, System.Array arValues)
        {
            return this.ObservationAddSeriesData(hRecordObs, idxChannel, arValues);
        }

        /// <summary>
        /// Returns -1 when the handle does not validate as an observation, so -1 marks a rejected
        /// handle; otherwise it returns whatever the native add gives.
        /// </summary>
        public unsafe int ObservationAddChannel(System.UInt64 hRecordObserv, int idxChannelDefn)
        {
            int num;
            CPQDIF_R_Observation* observation;
            num = -1;
            observation = this.ValidateObservation((int)hRecordObserv);
            if (observation != null)
            {
                num = Module1.ObservationAddChannel(observation, idxChannelDefn);
            }
            return num;
        }

        /// <summary>
        /// Like RecordReleaseDataSource, this only validates the handle and releases nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RecordReleaseSettings(System.UInt64 hRecordSettings)
        {
            bool flag;
            flag = false;
            if (this.ValidateSettings((int)hRecordSettings) != null)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// A handle that fails validation yields 0, the same value a native count of zero gives, so
        /// 0 cannot be used to detect a bad handle.
        /// </summary>
        public unsafe int SettingsGetChanCount(System.UInt64 hRecordSettings)
        {
            int num;
            CPQDIF_R_Settings* settings;
            num = 0;
            settings = this.ValidateSettings((int)hRecordSettings);
            if (settings != null)
            {
                num = Module1.SettingsGetChannelCount(settings);
            }
            return num;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool put_TagName(int index, string newVal)
        {
            return true;
        }

        /// <summary>
        /// Unlike the record methods, the handle goes straight to a collection pointer. A zero
        /// handle returns false and leaves count at its previous value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CollectionGetCount(System.UInt64 hCollection, ref int count)
        {
            CPQDIF_E_Collection* collection;
            bool flag;
            flag = false;
            collection = (CPQDIF_E_Collection*)((int)hCollection);
            if (collection != null)
            {
                count = Module1.CollectionGetCount(collection);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// hElement is written only when the collection is nonzero, index is below
        /// CollectionGetCount and the native entry is non-null. For example, with 3 entries an
        /// index of 3 returns false before CollectionGetEntry is called. The handle returned is the
        /// element's address widened to UInt64, and other methods narrow it back to int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CollectionGetEntry(System.UInt64 hCollection, int index, ref System.UInt64 hElement)
        {
            CPQDIF_E_Collection* collection;
            CPQDIF_Element* element;
            bool flag;
            flag = false;
            collection = ((CPQDIF_E_Collection*)((int)hCollection));
            if ((collection != null) && (index < Module1.CollectionGetCount(collection)))
            {
                element = Module1.CollectionGetEntry(collection, index);
                if (element != null)
                {
                    hElement = (System.UInt64)(element);
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Forwards every argument to RecordGetInfo; the ref outputs hold only what that method
        /// writes into them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordGetInfo2(int index, ref System.Guid tagRecordType, ref string nameRecordType, ref int sizeHeader, ref int sizeRecord, ref int posThisRecord, ref int posNextRecord)
        {
            return this.RecordGetInfo(index, ref tagRecordType, ref nameRecordType, ref sizeHeader, ref sizeRecord, ref posThisRecord, ref posNextRecord);
        }

        /// <summary>
        /// Passes the thirteen container strings to RecordCreateContainer in the same order and
        /// returns its int result unchanged.
        /// </summary>
        public int RecordCreateContainer2(string language, string title, string subject, string author, string keywords, string comments, string lastSavedBy, string application, string security, string owner, string copyright, string trademark, string notes)
        {
            return this.RecordCreateContainer(language, title, subject, author, keywords, comments, lastSavedBy, application, security, owner, copyright, trademark, notes);
        }

        /// <summary>
        /// Forwards to DataSourceAddChannelDefn, and idQuantityType is a Guid copied by value.
        /// </summary>
        public int DataSourceAddChannelDefn2(System.UInt64 hRecordDS, string name, int idPhase, System.Guid idQuantityType)
        {
            return this.DataSourceAddChannelDefn(hRecordDS, name, idPhase, idQuantityType);
        }

        /// <summary>
        /// The three Guid outputs and six string outputs are all filled by DataSourceGetInfo.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DataSourceGetInfo2(System.UInt64 hRecordDS, ref System.Guid idDataSourceType, ref System.Guid idVendor, ref System.Guid idEquipment, ref string serialNumberDS, ref string versionDS, ref string nameDS, ref string ownerDS, ref string locationDS, ref string timeZoneDS)
        {
            return this.DataSourceGetInfo(hRecordDS, ref idDataSourceType, ref idVendor, ref idEquipment, ref serialNumberDS, ref versionDS, ref nameDS, ref ownerDS, ref locationDS, ref timeZoneDS);
        }

        /// <summary>
        /// Times here are plain doubles, while the next overload takes CPQDIFTimeStamp values; each
        /// forwards to the RecordCreateObservation overload with matching time types, chosen by
        /// overload resolution.
        /// </summary>
        public int RecordCreateObservation2(int indexInsert, string name, double timeCreate, double timeStart, int idTriggerMethod, double timeTriggered, System.UInt32[] aidxChannelTrigger)
        {
            return this.RecordCreateObservation(indexInsert, name, timeCreate, timeStart, idTriggerMethod, timeTriggered, aidxChannelTrigger);
        }

        /// <summary>
        /// The timestamps are passed by ref, so RecordCreateObservation works on the caller's
        /// structs rather than on copies.
        /// </summary>
        public int RecordCreateObservation2(int indexInsert, string name, ref CPQDIFTimeStamp timeCreate, ref CPQDIFTimeStamp timeStart, int idTriggerMethod, ref CPQDIFTimeStamp timeTriggered, System.UInt32[] aidxChannelTrigger)
        {
            return this.RecordCreateObservation(indexInsert, name, ref timeCreate, ref timeStart, idTriggerMethod, ref timeTriggered, aidxChannelTrigger);
        }

        /// <summary>
        /// The double and CPQDIFTimeStamp forms of this query each forward to the
        /// ObservationGetInfo overload that has the same parameter types.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetInfo2(System.UInt64 hRecordObserv, ref double timeStart, ref string name, ref int countChannels)
        {
            return this.ObservationGetInfo(hRecordObserv, ref timeStart, ref name, ref countChannels);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetInfo2(System.UInt64 hRecordObserv, ref CPQDIFTimeStamp timeStart, ref string name, ref int countChannels)
        {
            return this.ObservationGetInfo(hRecordObserv, ref timeStart, ref name, ref countChannels);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetChannelInfo2(System.UInt64 hRecordObserv, int idxChannel, ref string name, ref int idPhase, ref System.Guid idQuantityType, ref int countSeries)
        {
            return this.ObservationGetChannelInfo(hRecordObserv, idxChannel, ref name, ref idPhase, ref idQuantityType, ref countSeries);
        }

        /// <summary>
        /// Returns the element's tag in two forms, as a Guid and as a name string, both through
        /// ElementGetTag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ElementGetTag2(System.UInt64 hElement, ref System.Guid tagElement, ref string nameTagElement)
        {
            return this.ElementGetTag(hElement, ref tagElement, ref nameTagElement);
        }

        /// <summary>
        /// arValues is by ref, so ObservationGetSeriesData can replace the array reference itself
        /// rather than only its contents.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetSeriesResolvedData(System.UInt64 hRecordObserv, int idxChannel, int idxSeries, ref System.Array arValues)
        {
            return this.ObservationGetSeriesData(hRecordObserv, idxChannel, idxSeries, ref arValues);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetSeriesResolvedTimeStamp(System.UInt64 hRecordObserv, int idxChannel, int idxSeries, ref System.Array arValues)
        {
            return this.ObservationGetSeriesData(hRecordObserv, idxChannel, idxSeries, ref arValues);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordDestroy2(int index)
        {
            return this.RecordDestroy(index);
        }

        /// <summary>
        /// Forwards to RecordRequestDataSource, and the resulting handle comes back through
        /// hRecordDS as a UInt64.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordRequestDataSource2(int index, ref System.UInt64 hRecordDS)
        {
            return this.RecordRequestDataSource(index, ref hRecordDS);
        }

        /// <summary>
        /// Has the same logic as RecordReleaseDataSource: it validates the handle and frees
        /// nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RecordReleaseDataSource2(System.UInt64 hRecordDS)
        {
            bool flag;
            flag = false;
            if (this.ValidateDataSource((int)hRecordDS) != null)
            {
                flag = true;
            }
            return flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordRequestSettings2(int idxRecord, ref System.UInt64 hRecordSettings)
        {
            return this.RecordRequestSettings(idxRecord, ref hRecordSettings);
        }

        /// <summary>
        /// Has the same logic as RecordReleaseSettings: it validates the handle and releases
        /// nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RecordReleaseSettings2(System.UInt64 hRecordSettings)
        {
            bool flag;
            flag = false;
            if (this.ValidateSettings((int)hRecordSettings) != null)
            {
                flag = true;
            }
            return flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RecordRequestObservation2(int index, ref System.UInt64 hRecordObserv)
        {
            return this.RecordRequestObservation(index, ref hRecordObserv);
        }

        /// <summary>
        /// The three times come back as doubles, and useCal and useTrans are ref bools filled by
        /// SettingsGetInfo.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsGetInfo2(System.UInt64 hRecordSettings, ref double timeEffective, ref double timeInstalled, ref double timeRemoved, ref bool useCal, ref bool useTrans)
        {
            return this.SettingsGetInfo(hRecordSettings, ref timeEffective, ref timeInstalled, ref timeRemoved, ref useCal, ref useTrans);
        }

        /// <summary>
        /// xdFreqResponse is a managed double array handed to SettingsSetChanTrans unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsSetChanTrans2(System.UInt64 hRecordSettings, int idxChannel, int xdTransformerTypeID, double xdSystemSideRatio, double xdMonitorSideRatio, double[] xdFreqResponse)
        {
            return this.SettingsSetChanTrans(hRecordSettings, idxChannel, xdTransformerTypeID, xdSystemSideRatio, xdMonitorSideRatio, xdFreqResponse);
        }

        /// <summary>
        /// calMustUseARCal is marshalled as one byte, and the two double arrays are passed to
        /// SettingsSetChanCal unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsSetChanCal2(System.UInt64 hRecordSettings, int idxChannel, double calTimeSkew, double calOffset, double calRatio, [MarshalAs(UnmanagedType.U1)] bool calMustUseARCal, double[] calApplied, double[] calRecorded)
        {
            return this.SettingsSetChanCal(hRecordSettings, idxChannel, calTimeSkew, calOffset, calRatio, calMustUseARCal, calApplied, calRecorded);
        }

        /// <summary>
        /// Has the same logic as SettingsGetChanCount, including returning 0 for a handle that
        /// fails validation.
        /// </summary>
        public unsafe int SettingsGetChanCount2(System.UInt64 hRecordSettings)
        {
            int num;
            CPQDIF_R_Settings* settings;
            num = 0;
            settings = this.ValidateSettings((int)hRecordSettings);
            if (settings != null)
            {
                num = Module1.SettingsGetChannelCount(settings);
            }
            return num;
        }

        /// <summary>
        /// triggerHigh is a raw double pointer rather than a ref, so callers need an unsafe context
        /// and a fixed or stack location for it; every other output is an ordinary ref parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SettingsGetChannel2(System.UInt64 hRecordSettings, int idxChannel, ref int idxChannelDefn, ref int triggerTypeID, ref double fullScale, ref double noiseFloor, ref double triggerLow, double* triggerHigh, ref double triggerRate, ref System.Array triggerShapeParam)
        {
            return this.SettingsGetChannel(hRecordSettings, idxChannel, ref idxChannelDefn, ref triggerTypeID, ref fullScale, ref noiseFloor, ref triggerLow, triggerHigh, ref triggerRate, ref triggerShapeParam);
        }

        /// <summary>
        /// xdFreqResponse is by ref, so SettingsGetChanTrans can assign a new array to it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsGetChanTrans2(System.UInt64 hRecordSettings, int idxChannel, ref int xdTransformerTypeID, ref double xdSystemSideRatio, ref double xdMonitorSideRatio, ref System.Array xdFreqResponse)
        {
            return this.SettingsGetChanTrans(hRecordSettings, idxChannel, ref xdTransformerTypeID, ref xdSystemSideRatio, ref xdMonitorSideRatio, ref xdFreqResponse);
        }

        /// <summary>
        /// Both array outputs are by ref, so SettingsGetChanCal can assign new arrays to them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SettingsGetChanCal2(System.UInt64 hRecordSettings, int idxChannel, ref double calTimeSkew, ref double calOffset, ref double calRatio, ref bool calMustUseARCal, ref System.Array calApplied, ref System.Array calRecorded)
        {
            return this.SettingsGetChanCal(hRecordSettings, idxChannel, ref calTimeSkew, ref calOffset, ref calRatio, ref calMustUseARCal, ref calApplied, ref calRecorded);
        }

        /// <summary>
        /// Has the same logic as ObservationAddChannel, including returning -1 when the handle
        /// fails validation.
        /// </summary>
        public unsafe int ObservationAddChannel2(System.UInt64 hRecordObserv, int idxChannelDefn)
        {
            int num;
            CPQDIF_R_Observation* observation;
            num = -1;
            observation = this.ValidateObservation((int)hRecordObserv);
            if (observation != null)
            {
                num = Module1.ObservationAddChannel(observation, idxChannelDefn);
            }
            return num;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetSeriesInfo2(System.UInt64 hRecordObserv, int idxChannel, int idxSeries, ref int idQuantityUnits, ref System.Guid idValueType)
        {
            return this.ObservationGetSeriesInfo(hRecordObserv, idxChannel, idxSeries, ref idQuantityUnits, ref idValueType);
        }

        /// <summary>
        /// The two overloads differ only in the type of timeTriggered, and arTriggerChannels is by
        /// ref so the callee can supply a new array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetTriggerInfo2(System.UInt64 hRecordObserv, ref int idTriggerMethod, ref System.Array arTriggerChannels, ref double timeTriggered)
        {
            return this.ObservationGetTriggerInfo(hRecordObserv, ref idTriggerMethod, ref arTriggerChannels, ref timeTriggered);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ObservationGetTriggerInfo2(System.UInt64 hRecordObserv, ref int idTriggerMethod, ref System.Array arTriggerChannels, ref CPQDIFTimeStamp timeTriggered)
        {
            return this.ObservationGetTriggerInfo(hRecordObserv, ref idTriggerMethod, ref arTriggerChannels, ref timeTriggered);
        }

        /// <summary>
        /// Unlike ObservationSetSeriesBaseQty, this takes value by value; the validation and the
        /// native call are the same.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ObservationSetSeriesBaseQty2(System.UInt64 hRecordObserv, int idxChannel, int idxSeries, double value)
        {
            CPQDIF_R_Observation* observation;
            bool flag;
            flag = false;
            observation = ValidateObservation((int)hRecordObserv);
            if (observation != null)
            {
                flag = Module1.ObservationSetSeriesBaseQuantity(observation, idxChannel, idxSeries, value);
            }
            return flag;
        }

        /// <summary>
        /// value is typed object, so a numeric result arrives boxed and the caller must unbox it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool VectorGetData2(System.UInt64 hElement, int index, ref object value)
        {
            return this.ElementGetVectorData(hElement, index, ref value);
        }

        /// <summary>
        /// Follows the dispose pattern: Dispose(true) does the cleanup, then SuppressFinalize tells
        /// the runtime not to finalize this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
