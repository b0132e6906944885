/*
 * Holds a Unit record, with optional links to a base Unit and to related channels. The record
 * carries an abbreviation, description, category, an optional BaseUnitId with a BaseUnit
 * navigation typed as Unit, a conversion factor, two flags and a last-edit stamp. Backed
 * properties write through SetProperty from BaseDataClass. The IDataErrorInfo indexer requires
 * only Abbreviation and Category and records the outcome in the shared _errors collection. It then
 * raises a change for IsValid, which is kept out of the mapping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Unit : BaseDataClass
    {
        #region [ Members ]
        private Guid _id;
        private string _abbreviation;
        private string _description;
        private string _category;
        private Guid? _baseUnitId;
        private bool _deltaAllowed;
        private bool _usageType;
        private double _conversionFactor;
        #endregion

        #region [ Constructor ]
        /// <summary>
        /// Channels starts as an empty ObservableCollection, so items can be added to a new Unit
        /// without a null check; the public setter can still replace it.
        /// </summary>
        public Unit()
        {
            Channels = new ObservableCollection<Channel>();
        }
        #endregion

        #region [ Properties ]

        [Key]
        [Column(Order = 0)]
        public virtual Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value);
            }
        }

        public virtual string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                SetProperty(ref _abbreviation, value);
            }
        }

        public virtual string Description
        {
            get
            {
                return _description;
            }
            set
            {
                SetProperty(ref _description, value);
            }
        }

        public virtual string Category
        {
            get
            {
                return _category;
            }
            set
            {
                SetProperty(ref _category, value);
            }
        }

        /// <summary>
        /// Nullable, so a unit may carry no base unit id.
        /// </summary>
        public Guid? BaseUnitId
        {
            get
            {
                return _baseUnitId;
            }
            set
            {
                SetProperty(ref _baseUnitId, value);
            }
        }

        /// <summary>
        /// The indexer applies no range check here, so zero or negative factors pass validation.
        /// </summary>
        public double ConversionFactor
        {
            get
            {
                return _conversionFactor;
            }
            set
            {
                SetProperty(ref _conversionFactor, value);
            }
        }

        public bool DeltaAllowed
        {
            get
            {
                return _deltaAllowed;
            }
            set
            {
                SetProperty(ref _deltaAllowed, value);
            }
        }

        public bool UsageType
        {
            get
            {
                return _usageType;
            }
            set
            {
                SetProperty(ref _usageType, value);
            }
        }

        /// <summary>
        /// LastEditor is capped at 30 characters; neither it nor LastEditDate goes through
        /// SetProperty.
        /// </summary>
        [StringLength(30)]
        public virtual string LastEditor { get; set; }

        public virtual DateTime LastEditDate { get; set; }

        #region [ Not Mapped ]

        /// <summary>
        /// NotMapped keeps IsValid out of the schema; it is true only while _errors is empty, so a
        /// Unit whose columns were never queried counts as valid.
        /// </summary>
        [NotMapped]
        public override bool IsValid
        {
            get
            {
                return _errors.Count == 0;
            }
        }
        #endregion

        #endregion

        #region [ Navigation Properties ]

        public virtual Unit BaseUnit { get; set; }

        public virtual ObservableCollection<Channel> Channels { get; set; }
        #endregion

        #region [ Methods ]
        /// <summary>
        /// Returns the abbreviation field, which is null on a new Unit until one is set.
        /// </summary>
        public override string ToString()
        {
            return _abbreviation;
        }
        #endregion
        #region [ IDataErrorInfo Implementation ]
        /// <summary>
        /// Returns the resource message for a failed Abbreviation or Category, else null; every
        /// other column, Id and ConversionFactor included, always returns null. For example,
        /// Category set to "" gives the category message, and that entry stays in _errors until
        /// Category is queried again with text.
        /// </summary>
        public override string this[string columnName]
        {
            

            get
            {
                string result = null;

                #region [ Clear Previous Errors ]

                // Clearing first lets a column that now passes drop its old message and keeps the
                // Add below from adding a second entry for the column.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                #endregion
                #region [check for required fields]
                switch (columnName)
                {
                    case nameof(Abbreviation):
                        if (string.IsNullOrEmpty(Abbreviation)) result = Resources.ModuleStrings.unitAbbreviationValidateIsEmpty;                        
                        break;
                    case nameof(Category):
                        if (string.IsNullOrEmpty(Category)) result = Resources.ModuleStrings.unitCategoryValidateIsEmpty;
                        break;
                        default: break;

                }
                #endregion

                #region [ Add Error If Any To Error Collection For This Column ]

                if (!string.IsNullOrEmpty(result))
                    _errors.Add(columnName, result);

                #endregion
                // Raised after every query, pass or fail, since either outcome can change the
                // error count.
                RaisePropertyChanged(() => IsValid);
                return result;
            }
        }        

        #endregion
    }
}
