using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a source of a <see cref="SelectionGroup"/>
    /// </summary>
    public class SelectionGroupSource : BaseDataClass
    {
        #region [ Members ]

        /// <summary>
        /// Id of the <see cref="SelectionGroupSource"/>
        /// </summary>
        private string _selectionGroupId;

        /// <summary>
        /// Source Id of the <see cref="SelectionGroupSource"/>
        /// </summary>
        private int _sourceId;

        /// <summary>
        /// LastEditor for the <see cref="SelectionGroupSource"/>
        /// </summary>
        private string _lastEditor;

        /// <summary>
        /// LastEditDate For the <see cref="SelectionGroupSource"/>
        /// </summary>
        private DateTime _lastEditDate;

        /// <summary>
        /// SelectionGroup Entity Framework Navigation Property for <see cref="SelectionGroupSource"/>
        /// </summary>
        private SelectionGroup _selectionGroup;

        /// <summary>
        /// Source Entity Framework Navigation Property for <see cref="SelectionGroupSource"/>
        /// </summary>
        private Source _source;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Creates a new blank instance of the <see cref="SelectionGroupSource"/>
        /// </summary>
        public SelectionGroupSource()
        {

        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets or sets the Id of the <see cref="SelectionGroupSource"/>
        /// </summary>
        [StringLength(5)]
        public virtual String SelectionGroupId
        {
            get
            {
                return _selectionGroupId;
            }

            set
            {
                SetProperty(ref _selectionGroupId, value, "SelectionGroupId");
            }
        }

        /// <summary>
        /// Gets or sets the SourceId of the <see cref="SelectionGroupSource"/>
        /// </summary>
        public virtual Int32 SourceId
        {
            get
            {
                return _sourceId;
            }

            set
            {
                SetProperty(ref _sourceId, value, "SourceId");
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="LastEditor"/> for the <see cref="SelectionGroupSource"/>
        /// </summary>
        public virtual String LastEditor
        {
            get
            {
                return _lastEditor;
            }
            set
            {
                _lastEditor = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="LastEditDate"/> for the <see cref="SelectionGroupSource"/>
        /// </summary>
        public virtual DateTime LastEditDate
        {
            get
            {
                return _lastEditDate;
            }
            set
            {
                _lastEditDate = value;
            }
        }

        /// <summary>
        /// Navigation properties are assigned directly and raise no change notification.
        /// </summary>
        public virtual SelectionGroup SelectionGroup
        {
            get
            {
                return _selectionGroup;
            }
            set
            {
                _selectionGroup = value;
            }
        }
        public virtual Source Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }


        /// <summary>
        /// Indexer of the <see cref="BaseDataClass"/> used to validate
        /// the <see cref="BaseDataClass"/>
        /// </summary>
        /// <param name="columnName">Name of the Column</param>
        /// <returns>Error String</returns>
        public override string this[string columnName]
        {
            // Returns the error for one column, or null. The result is not kept in _errors.
            get
            {
                string error = null;

                switch (columnName)
                {
                    case "SelectionGroupId":
                        // A null or empty group id produces the selection group message.
                        if (String.IsNullOrEmpty(SelectionGroupId))
                            error = Resources.ModuleStrings.CostCenterSelectionValidateCostCenterId;
                        break;

                    case "SourceId":
                        // The SourceId check tests SelectionGroupId rather than SourceId, so a
                        // source id of zero passes while a group id is set.
                        if (String.IsNullOrEmpty(SelectionGroupId))
                            error = Resources.ModuleStrings.CostCenterSelectionValidateSourceId;
                        break;

                }

                // Raised after each check so bindings re-read IsValid.
                RaisePropertyChanged(() => IsValid);

                return error;
            }
        }

        #endregion
    }
}
