/*
 * Holds one imported file record, including its raw bytes, as a change-notifying object whose
 * setters pass each new value and the property's name to the base class's SetProperty. Every
 * accessor, ToString and the column indexer log any exception through DataError.Log and then
 * rethrow it. The Containers collection starts empty. The imported, start and end times are
 * nullable and stay null until set.
 */
using System.Data.SqlTypes;
using System.Linq.Expressions;
using System;
using System.ComponentModel;
using DraraLix.DataLayer.Helpers;
using System.Collections.ObjectModel;
// THIS FILE IS A GENERATED TEMPLATE. IF MODIFICATIONS ARE MADE TO IT, THEY MAY BE OVERWRITTEN BY THE TEMPLATE GENERATION PROCESS.

namespace DraraLix.DataLayer.DataClasses
{
    #region DataClasses

	public partial class PqdifFile : BaseDataClass
	{
		#region Private Fields
		
		Guid _id;
		long _sourceId;
		DateTime? _imported;
		string _filename;
		byte[] _fileBytes;
		string _info;
		DateTime? _startTime;
		DateTime? _endTime;
		
		#endregion
		
		#region Constructor
		
		public PqdifFile()
		{
            // Containers is created empty so it can be filled without a null check.
            Containers = new ObservableCollection<Container>();
        }
		
		#endregion

		#region Table data properties
		
		public virtual Guid Id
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

		public virtual long SourceId
		{
			get
			{
				try
				{
					return _sourceId;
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
					SetProperty(ref _sourceId, value, "SourceId");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// Imported, StartTime and EndTime are nullable, so an unset value reads as null rather
		/// than DateTime.MinValue.
		/// </summary>
		public virtual DateTime? Imported
		{
			get
			{
				try
				{
					return _imported;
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
					SetProperty(ref _imported, value, "Imported");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string Filename
		{
			get
			{
				try
				{
					return _filename;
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
					SetProperty(ref _filename, value, "Filename");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// The getter returns the stored array itself, so editing its elements changes this
		/// object's data without going through the setter or raising a notification.
		/// </summary>
		public virtual byte[] FileBytes
		{
			get
			{
				try
				{
					return _fileBytes;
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
					SetProperty(ref _fileBytes, value, "FileBytes");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual string Info
		{
			get
			{
				try
				{
					return _info;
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
					SetProperty(ref _info, value, "Info");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual DateTime? StartTime
		{
			get
			{
				try
				{
					return _startTime;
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
					SetProperty(ref _startTime, value, "StartTime");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		public virtual DateTime? EndTime
		{
			get
			{
				try
				{
					return _endTime;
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
					SetProperty(ref _endTime, value, "EndTime");
				}
				catch (Exception ex)
				{
					DataError.Log(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// LastEditor and LastEditDate are plain auto-properties, so they raise no change
		/// notification.
		/// </summary>
		public virtual string LastEditor { get; set; }

		public virtual DateTime LastEditDate { get; set; }
		#endregion
		
		#region Related Tables
		
		public virtual ObservableCollection<Container> Containers { get; set; }

		#endregion
		#region Extended class methods

#pragma warning disable 108
		/// <summary>
		/// Warning CS0108, about hiding an inherited member, is switched off around this method.
		/// The text joins Id, SourceId and Filename with " - ". With SourceId 42 and Filename
		/// "a.pqd" it reads as the Guid, then "42", then "a.pqd". A null Filename leaves the last
		/// part empty.
		/// </summary>
		public override string ToString()
		{
			try
			{
				return string.Format("{0} - {1} - {2}", Id, SourceId, Filename);
			}
			catch (Exception ex)
			{
				DataError.Log(ex, this);
				throw;
			}
		}
#pragma warning restore 108
		#endregion

		#region Validation handling

        /// <summary>
        /// Returns null for any column name, so this class gives no per-column validation message.
        /// A failure would be logged with the column name as its data.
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
