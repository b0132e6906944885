/*
 * Holds one monitor setting record: keys linking it to a file, a container and a data source,
 * nominal frequency, voltage and current, an installation period, two flags, and child
 * ChannelSettings and Observations collections. Each table property keeps its value in a private
 * field and writes through the base class's SetProperty, passing its own name as text. Every
 * accessor catches any exception, passes it to DataError.Log with the record (and, in setters, the
 * incoming value), then rethrows it unchanged. The edit-tracking and related-table members are
 * plain auto-properties, and the column indexer reports no validation error.
 */
using System.Data.SqlTypes;
using System.Linq.Expressions;
using System;
using DraraLix.DataLayer.Helpers;
using System.Collections.ObjectModel;
// THIS FILE IS A GENERATED TEMPLATE. IF MODIFICATIONS ARE MADE TO IT, THEY MAY BE OVERWRITTEN BY THE TEMPLATE GENERATION PROCESS.

namespace DraraLix.DataLayer.DataClasses
{
    #region DataClasses

	public partial class MonitorSetting : BaseDataClass
	{
		#region Private Fields
		
		/// <summary>
		/// Until they are assigned, the fields hold their type defaults: Guid.Empty, 0 for the
		/// numbers, false for the flags, null for the nullable values and DateTime.MinValue for the
		/// non-nullable dates.
		/// </summary>
		Guid _fileId;
		long _containerId;
		/// <summary>
		/// DataSourceId and the DataSource reference are separate members. Nothing in this class
		/// copies one into the other, so setting either one leaves the other as it was.
		/// </summary>
		long _dataSourceId;
		long _id;
		DateTime _effective;
		double? _nominalFrequency;
		double? _nominalVoltage;
		double? _nominalCurrent;
		SettingPhysicalConnection? _settingPhysicalConnection;
		DateTime _timeInstalled;
		DateTime? _timeRemoved;
		bool _useCalibration;
		bool _useTransducer;
		
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Child collections start empty rather than null, so they can be added to before saving.
		/// </summary>
		public MonitorSetting()
		{
            ChannelSettings = new ObservableCollection<ChannelSetting>();
            Observations = new ObservableCollection<Observation>();
        }
		
		#endregion

		#region Table data properties
		
		public virtual Guid FileId
		{
			get
			{
				try
				{
					return _fileId;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					// The quoted name has to match the property name exactly. If the property is
					// renamed and this text is not, SetProperty still receives the old name.
					SetProperty(ref _fileId, value, "FileId");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual long ContainerId
		{
			get
			{
				try
				{
					return _containerId;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _containerId, value, "ContainerId");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual long DataSourceId
		{
			get
			{
				try
				{
					return _dataSourceId;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _dataSourceId, value, "DataSourceId");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual long Id
		{
			get
			{
				try
				{
					return _id;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _id, value, "Id");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual DateTime Effective
		{
			get
			{
				try
				{
					return _effective;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _effective, value, "Effective");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// NominalFrequency, NominalVoltage and NominalCurrent are nullable; null means the value
		/// was not given. Nothing here checks their range or sign.
		/// </summary>
		public virtual double? NominalFrequency
		{
			get
			{
				try
				{
					return _nominalFrequency;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _nominalFrequency, value, "NominalFrequency");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual double? NominalVoltage
		{
			get
			{
				try
				{
					return _nominalVoltage;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _nominalVoltage, value, "NominalVoltage");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual double? NominalCurrent
		{
			get
			{
				try
				{
					return _nominalCurrent;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _nominalCurrent, value, "NominalCurrent");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// Nullable, so a setting with no known physical connection can still be stored.
		/// </summary>
		public virtual SettingPhysicalConnection? SettingPhysicalConnection
		{
			get
			{
				try
				{
					return _settingPhysicalConnection;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _settingPhysicalConnection, value, "SettingPhysicalConnection");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// TimeInstalled is always set. TimeRemoved stays null until a removal time is given.
		/// Nothing here checks that removal comes after installation.
		/// </summary>
		public virtual DateTime TimeInstalled
		{
			get
			{
				try
				{
					// Because the type is not nullable, a record whose installation time was never
					// assigned reads DateTime.MinValue here. Callers cannot tell that apart from a
					// real value.
					return _timeInstalled;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _timeInstalled, value, "TimeInstalled");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual DateTime? TimeRemoved
		{
			get
			{
				try
				{
					return _timeRemoved;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					// Assigning null puts TimeRemoved back into its unset state.
					SetProperty(ref _timeRemoved, value, "TimeRemoved");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// UseCalibration and UseTransducer default to false until they are assigned.
		/// </summary>
		public virtual bool UseCalibration
		{
			get
			{
				try
				{
					return _useCalibration;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _useCalibration, value, "UseCalibration");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual bool UseTransducer
		{
			get
			{
				try
				{
					return _useTransducer;
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					SetProperty(ref _useTransducer, value, "UseTransducer");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// Edit-tracking fields are plain auto-properties and raise no change notice.
		/// </summary>
		public virtual string LastEditor { get; set; }

		/// <summary>
		/// LastEditDate is a non-nullable DateTime, so before it is assigned it reads
		/// DateTime.MinValue rather than null.
		/// </summary>
		public virtual DateTime LastEditDate { get; set; }
		#endregion
		
		#region Related Tables
		
		public virtual DataSource DataSource { get; set; }

		/// <summary>
		/// Public setters let these collections be replaced after construction, even with null. The
		/// empty instances made by the constructor are only a starting state.
		/// </summary>
		public virtual ObservableCollection<ChannelSetting> ChannelSettings { get; set; }

		public virtual ObservableCollection<Observation> Observations { get; set; }

		#endregion
		#region Validation handling

        /// <summary>
        /// Returns null for every column, so no value is flagged invalid here.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                try
                {
                    return null;
                }
                catch (Exception ex)
                {
                    // Named arguments pass the requested column name as the logged data, where a
                    // setter would pass its rejected value.
                    DataError.Log(errorEx: ex, obj: this, data: columnName);
                    throw;
                }
            }
        }
        #endregion
	}
	#endregion
}
