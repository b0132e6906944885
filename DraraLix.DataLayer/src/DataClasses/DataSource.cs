/*
 * Holds one data source record as a change-notifying object: each column property keeps a private
 * field, and each setter passes the new value and the property's name to the base class's
 * SetProperty. Every getter and setter catches any exception, passes it to DataError.Log (setters
 * also pass the value being assigned), and then rethrows it unchanged. Coordinates breaks the
 * field pattern: it is stored as a semicolon-joined string in CoordinatesString and parsed back on
 * every read. The constructor creates the three child collections empty and leaves the container
 * reference unset.
 */
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using System;
using System.ComponentModel;
using DraraLix.DataLayer.Helpers;
using System.Collections.ObjectModel;
// THIS FILE IS A GENERATED TEMPLATE. IF MODIFICATIONS ARE MADE TO IT, THEY MAY BE OVERWRITTEN BY THE TEMPLATE GENERATION PROCESS.

namespace DraraLix.DataLayer.DataClasses
{
    #region DataClasses

	public partial class DataSource : BaseDataClass
	{
		#region Private Fields
		
		Guid _fileId;
		long _containerId;
		long _id;
		/// <summary>
		/// The Coordinates setter is the only place that writes _coordinates, and it reads it only
		/// to detect a repeated assignment. The getter never reads it.
		/// </summary>
		long[] _coordinates;
		DataSourceType _dataSourceType;
		DateTime _effective;
		EquipmentType? _equipment;
		string _location;
		string _name;
		string _owner;
		string _serialNumber;
		string _timeZone;
		Vendor? _vendor;
		string _version;
		
		#endregion
		
		#region Constructor
		
		public DataSource()
		{
            // The child collections are created here so callers can add to them straight away
            // without a null check.
            CustomSources = new ObservableCollection<CustomSource>();
            ChannelDefinitions = new ObservableCollection<ChannelDefinition>();
            MonitorSettings = new ObservableCollection<MonitorSetting>();
        }
		
		#endregion

		#region Table data properties
		
		public virtual Guid FileId
		{
			get
			{
				// Every getter uses the same catch: it logs the exception with this instance and
				// rethrows with a bare throw, so the original stack trace survives.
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
					// On failure the setter's catch also logs the value being assigned, so the log
					// shows what was rejected.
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

		public virtual long[] Coordinates
		{
			get
			{
				try
				{
					// The array is rebuilt from CoordinatesString rather than from _coordinates,
					// so it reflects whatever string was loaded or set. An empty string yields an
					// empty array, and the string must not be null when this is read. For example,
					// "10;-4;7" splits into three parts and converts to {10, -4, 7}. A part that
					// long.Parse cannot read, such as "1.5", raises an exception that is logged
					// and rethrown.
					string[] _split = CoordinatesString.Length == 0 ? new string[0] : CoordinatesString.Split(';');
					// Each read returns a newly built array, so changing its elements does not
					// change the stored string. To update the coordinates, assign a whole array.
					return Array.ConvertAll<string, long>(_split, long.Parse);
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
					// This compares array references. Assigning the same instance after editing it
					// in place raises no notification and leaves CoordinatesString unchanged. A
					// new array with equal contents is still written.
					if (_coordinates != value)
					{
						_coordinates = value;
						// The values are joined with semicolons, so {10, -4, 7} becomes "10;-4;7",
						// the form the getter splits again. An empty array gives an empty string.
						CoordinatesString = string.Join(";", _coordinates.Select(p => p.ToString()).ToArray());
						// Both names are raised because the array and the string are two views of
						// the same value, and a listener may watch either.
						RaisePropertyChanged(() => Coordinates);
						RaisePropertyChanged(() => CoordinatesString);
					}
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// Setting this directly changes what Coordinates returns, but it raises no change
		/// notification and does not update _coordinates.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string CoordinatesString { get; set; }

		public virtual DataSourceType DataSourceType
		{
			get
			{
				try
				{
					return _dataSourceType;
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
					SetProperty(ref _dataSourceType, value, "DataSourceType");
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

		public virtual EquipmentType? Equipment
		{
			get
			{
				try
				{
					return _equipment;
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
					SetProperty(ref _equipment, value, "Equipment");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string Location
		{
			get
			{
				try
				{
					return _location;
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
					SetProperty(ref _location, value, "Location");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string Name
		{
			get
			{
				try
				{
					return _name;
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
					SetProperty(ref _name, value, "Name");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string Owner
		{
			get
			{
				try
				{
					return _owner;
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
					SetProperty(ref _owner, value, "Owner");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string SerialNumber
		{
			get
			{
				try
				{
					return _serialNumber;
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
					SetProperty(ref _serialNumber, value, "SerialNumber");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string TimeZone
		{
			get
			{
				try
				{
					return _timeZone;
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
					SetProperty(ref _timeZone, value, "TimeZone");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual Vendor? Vendor
		{
			get
			{
				try
				{
					return _vendor;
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
					SetProperty(ref _vendor, value, "Vendor");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string Version
		{
			get
			{
				try
				{
					return _version;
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
					SetProperty(ref _version, value, "Version");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// LastEditor and LastEditDate are plain auto-properties, so changing them raises no
		/// property change notification.
		/// </summary>
		public virtual string LastEditor { get; set; }

		public virtual DateTime LastEditDate { get; set; }
		#endregion
		
		#region Related Tables
		
		public virtual Container Container { get; set; }

		public virtual ObservableCollection<CustomSource> CustomSources { get; set; }

		public virtual ObservableCollection<ChannelDefinition> ChannelDefinitions { get; set; }

		public virtual ObservableCollection<MonitorSetting> MonitorSettings { get; set; }

		#endregion
		#region Validation handling

        /// <summary>
        /// Returns null for any column name, so this class adds no per-column validation message.
        /// If the block ever fails, the column name is logged as the data.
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
                    DataError.Log(errorEx: ex, obj: this, data: columnName);
                    throw;
                }
            }
        }
        #endregion
	}
	#endregion
}
