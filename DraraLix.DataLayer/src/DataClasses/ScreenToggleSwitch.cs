using System.Collections.Generic;
using System.Linq.Expressions;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class ScreenToggleSwitch : ScreenElement
    {

        #region Constructors
        public ScreenToggleSwitch()
            : base()
        {
        }
        #endregion

        #region Private members
        private bool _onIsOk;
        private string _textOn;
        private string _textOff;
        #endregion

        #region Public Methods & Properties

        /// <summary>
        /// If set to true, the on and off state of the toggle switch matches
        /// data IsOK
        /// </summary>
        public bool OnIsOk
        {
            get
            {
                return _onIsOk;
            }
            set
            {
                // SetProperty stores the value and raises change notification; its result is not
                // used here.
                bool changed = SetProperty(ref _onIsOk, value, () => OnIsOk);
            }
        }


        /// <summary>
        /// The text to be displayed with the on button
        /// </summary>
        public string TextOn
        {
            get
            {
                return _textOn;
            }
            set
            {
                bool changed = SetProperty(ref _textOn, value, () => TextOn);
            }
        }


        /// <summary>
        /// The text to be displayed with the off button
        /// </summary>
        public string TextOff
        {
            get
            {
                return _textOff;
            }
            set
            {
                bool changed = SetProperty(ref _textOff, value, () => TextOff);
            }
        }


        /// <summary>
        /// Same parent-screen check as the other screen elements; the toggle's own properties
        /// OnIsOk, TextOn and TextOff are not validated and never produce an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override string this[string columnName]
        {
            get
            {
                string functionReturnValue = null;

                functionReturnValue = null;
                // Clear the previous result for this column so a resolved error stops counting
                // against IsValid.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                switch (columnName)
                {
                    case nameof(Screen):
                        // A toggle with no parent screen gets the shared error message, which is
                        // also stored in _errors under this column name.
                        if (this.Screen == null)
                        {
                            functionReturnValue = Resources.ModuleStrings.screenElementValidateParentScreen;
                        }
                        break;
                }
                if (functionReturnValue != null)
                    _errors.Add(columnName, functionReturnValue);

                // Notify after _errors has changed so listeners see the updated validity and error
                // text.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return functionReturnValue;
            }
        }
        #endregion

        /// <summary>
        /// The control's name for the text shown when on.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string CaptionOn
        {
            get { return TextOn; }
            set { TextOn = value; }
        }

        /// <summary>
        /// The control's name for the text shown when off.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string CaptionOff
        {
            get { return TextOff; }
            set { TextOff = value; }
        }

        /// <summary>
        /// The source of the switched channel.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Source
        {
            get { return SourceId1; }
            set { SourceId1 = value; }
        }

        /// <summary>
        /// The switched channel.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Channel
        {
            get { return ChannelId1; }
            set { ChannelId1 = value; }
        }

        /// <summary>
        /// The background colour when on.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string OnBackgroundColor
        {
            get { return Color1; }
            set { Color1 = value; }
        }

        /// <summary>
        /// The background colour when off.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string OffBackgroundColor
        {
            get { return Color2; }
            set { Color2 = value; }
        }

        /// <summary>
        /// Whether a switch reads its channel on demand; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool CollectOnDemand { get; set; }

        /// <summary>
        /// Whether the switch shows the reverse of the channel's state; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool ReverseState { get; set; }

        /// <summary>
        /// Whether a switch asks for confirmation; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool EnableConfirmation { get; set; }

        /// <summary>
        /// The confirmation question; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ConfirmationMessage { get; set; }

        /// <summary>
        /// Whether the switch returns to off after switching on; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool ReturnToOff { get; set; }

    }
}
