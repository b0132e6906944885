using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;


namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a channel of a <see cref="SelectionGroup"/>
    /// </summary>
    public class SelectionGroupChannel : BaseDataClass
    {
        #region [ Members ]

        /// <summary>
        /// Id of the <see cref="SelectionGroupChannel"/>
        /// </summary>
        private string _selectionGroupId;

        /// <summary>
        /// Source Id of the <see cref="SelectionGroupChannel"/>
        /// </summary>
        private int _sourceId;

        /// <summary>
        /// Channel Id of the <see cref="SelectionGroupChannel"/>
        /// </summary>
        private int _channelId;

        /// <summary>
        /// LastEditor for the <see cref="SelectionGroupChannel"/>
        /// </summary>
        private string _lastEditor;

        /// <summary>
        /// LastEditDate For the <see cref="SelectionGroupChannel"/>
        /// </summary>
        private DateTime _lastEditDate;

        /// <summary>
        /// SelectionGroup Entity Framework Navigation Property for <see cref="SelectionGroupChannel"/>
        /// </summary>
        private SelectionGroup _selectionGroup;

        /// <summary>
        /// Source Entity Framework Navigation Property for <see cref="SelectionGroupChannel"/>
        /// </summary>
        private Source _source;

        /// <summary>
        /// Channel Entity Framework Navigation Property for the SelectionGroupChannel
        /// </summary>
        private Channel _channel;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Creates a new blank instance of the <see cref="SelectionGroupChannel"/>
        /// </summary>
        public SelectionGroupChannel()
        {

        }

        #endregion

        #region [ Properties ]
        /// <summary>
        /// Gets or sets the Id of the <see cref="SelectionGroupChannel"/>
        /// </summary>
        [StringLength(5)]
        public virtual String SelectionGroupId
        {
            // StringLength(5) on this property caps the stored group id at five characters.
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
        /// Gets or sets the SourceId of the <see cref="SelectionGroupChannel"/>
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
        /// Gets or sets the ChannelId of the <see cref="SelectionGroupChannel"/>
        /// </summary>
        public virtual Int32 ChannelId
        {
            get
            {
                return _channelId;
            }
            set
            {
                SetProperty(ref _channelId, value, "ChannelId");
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="LastEditor"/> for the <see cref="SelectionGroupChannel"/>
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
        /// Gets or sets the value of the <see cref="LastEditDate"/> for the <see cref="SelectionGroupChannel"/>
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
        /// Gets or sets the <see cref="SelectionGroup"/>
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
        /// <summary>
        /// Gets or sets the <see cref="Source"/>
        /// </summary>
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
        /// Gets or sets the <see cref="Channel"/>
        /// </summary>
        public virtual Channel Channel
        {
            get
            {
                return _channel;
            }
            set
            {
                _channel = value;
            }
        }

        /// <summary>
        /// NotMapped keeps this composed label out of the database, and it is rebuilt on every read
        /// from the loaded navigation properties.
        /// </summary>
        [NotMapped]
        public virtual String Display
        {
            get
            {
                // Starts empty, so with neither SelectionGroup nor Channel loaded the label is an
                // empty string.
                String display = "";

                // The group description is the first part of the label when it is present and
                // non-empty.
                if (SelectionGroup != null)
                    if (!String.IsNullOrEmpty(SelectionGroup.Description))
                        display = SelectionGroup.Description;

                // The channel description is checked against the text built so far. With group
                // "Meters" and channel "Main", the label becomes "Meters - Main".
                if (Channel != null)
                {
                    if (!String.IsNullOrEmpty(Channel.Description))
                        if (!String.IsNullOrEmpty(display) && String.Equals(Channel.Description, display))
                        {
                            // When the channel description is the same text as the group
                            // description, it is not repeated.
                            display = Channel.Description;
                        }
                        else
                            display = display + " - " + Channel.Description;
                }

                return display;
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
            // Unlike Alarm, this indexer does not record the result in _errors. It only returns
            // the message.
            get
            {
                string error = null;

                switch (columnName)
                {
                    case "SelectionGroupId":
                        // A null or empty group id is reported for this column.
                        if (String.IsNullOrEmpty(SelectionGroupId))
                            error = Resources.ModuleStrings.CostCenterSelectionValidateCostCenterId;
                        break;

                    case "SourceId":
                        // The SourceId check tests SelectionGroupId, so it reports a missing
                        // source only when the group id is empty.
                        if (String.IsNullOrEmpty(SelectionGroupId))
                            error = Resources.ModuleStrings.CostCenterSelectionValidateSourceId;
                        break;

                    case "ChannelId":
                        // The ChannelId check also tests SelectionGroupId, so its message appears
                        // only when the group id is empty.
                        if (String.IsNullOrEmpty(SelectionGroupId))
                            error = Resources.ModuleStrings.CostCenterSelectionValidateChannelId;
                        break;
                }

                // IsValid is raised on every column check, whether or not an error was found.
                RaisePropertyChanged(() => IsValid);

                return error;
            }
        }

        #endregion
    }
}
