/*
 * Abstract base for elements placed on a screen. It holds the stored settings (position, size,
 * colours, three source/channel pairs, limits, font, digits, graph period, actions, edit stamp and
 * owning screen), plus alias and designer-only properties. Most stored setters write through the
 * inherited SetProperty, passing the backing field by ref. The string indexer validates one column
 * per call and keeps _errors in step with the result, then announces IsValid and Error. The
 * aliases forward to the stored properties, so any rule in a stored setter also applies when the
 * value arrives through its alias.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DraraLix.DataLayer.Helpers;


namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// SetProperty, RaisePropertyChanged, _errors, IsValid and Error are not declared in this
    /// class, so they come from BaseDataClass or further up the hierarchy.
    /// </summary>
    public abstract class ScreenElement : BaseDataClass
    {
        private int _id;
        private int _screenId;
        private int _sourceId1;
        private int _channelId1;
        private int _sourceId2;
        private int _channelId2;
        private int _sourceId3;
        private int _channelId3;
        private int _refreshInterval;
        private double _lowerLimit;
        private double _upperLimit;
        private int _xPos;
        private int _yPos;
        private int _height;
        private int _width;
        private string _defaultColor;
        private string _backgroundColor;
        private string _alarmColor;
        private string _color1;
        private string _color2;
        private string _color3;
        private double _angle;
        private int _numberOfDigits;
        private int _numberOfDecimals;
        private string _fontName;
        private int _fontSize;
        /// <summary>
        /// A null in either of these two fields turns off the min/max comparison in the indexer, so
        /// an element with only one bound set is never flagged.
        /// </summary>
        private int? _minValue;
        private int? _maxValue;
        private string _text;
        private SelectionPeriod _graphPeriod;
        private string _action1;
        private string _action2;
        private string _lastEditor;
        private DateTime _lastEditDate;
        /// <summary>
        /// Owning screen, alongside its ScreenId key; this setter and those of LastEditor,
        /// LastEditDate and Tag assign their fields directly instead of going through SetProperty.
        /// </summary>
        private Screen _screen;


        /// <summary>
        /// Protected because the class is abstract; each concrete element supplies its own public
        /// parameterless constructor.
        /// </summary>
        protected ScreenElement()
        {
        }

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Log runs after SetProperty whatever its result, so assigning the same Id twice
                // still writes two debug lines.
                SetProperty(ref _id, value);
                Log(" Id set to " + value);
            }
        }

		public int ScreenId
        {
            get
            {
                return _screenId;
            }
            set
            {
                // The bool returned by SetProperty is tested, but the block is empty, so nothing
                // extra happens on a change; the same shape repeats in most setters below.
                if (SetProperty(ref _screenId, value))
                {
                }
            }
        }

        public int SourceId1
        {
            get
            {
                return _sourceId1;
            }
            set
            {
                if (SetProperty(ref _sourceId1, value))
                {
                }
            }
        }

        public int ChannelId1
        {
            get
            {
                return _channelId1;
            }
            set
            {
                if (SetProperty(ref _channelId1, value))
                {
                }
            }
        }

        public int SourceId2
        {
            get
            {
                return _sourceId2;
            }
            set
            {
                if (SetProperty(ref _sourceId2, value))
                {
                }
            }
        }

        public int ChannelId2
        {
            get
            {
                return _channelId2;
            }
            set
            {
                if (SetProperty(ref _channelId2, value))
                {
                }
            }
        }

        public int SourceId3
        {
            get
            {
                return _sourceId3;
            }
            set
            {
                if (SetProperty(ref _sourceId3, value))
                {
                }
            }
        }

        public int ChannelId3
        {
            get
            {
                return _channelId3;
            }
            set
            {
                if (SetProperty(ref _channelId3, value))
                {
                }
            }
        }

        public int RefreshInterval
        {
            get
            {
                return _refreshInterval;
            }
            set
            {
                SetProperty(ref _refreshInterval, value);
            }
        }

        public double LowerLimit
        {
            get
            {
                return _lowerLimit;
            }
            set
            {
                SetProperty(ref _lowerLimit, value);
            }
        }


        public double UpperLimit
        {
            get
            {
                return _upperLimit;
            }
            set
            {
                SetProperty(ref _upperLimit, value);
            }
        }

        public int XPos
        {
            get
            {
                return _xPos;
            }
            set
            {
                if (SetProperty(ref _xPos, value))
                {
                }
            }
        }


        public int YPos
        {
            get
            {
                return _yPos;
            }
            set
            {
                if (SetProperty(ref _yPos, value))
                {
                }
            }
        }


        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                if (SetProperty(ref _height, value))
                {
                }
            }
        }


        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                SetProperty(ref _width, value);
            }
        }

        public string DefaultColor
        {
            get
            {
                return _defaultColor;
            }
            set
            {
                if (SetProperty(ref _defaultColor, value))
                {
                }
            }
        }

        public string BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                if (SetProperty(ref _backgroundColor, value))
                {
                }
            }
        }

        public string AlarmColor
        {
            get
            {
                return _alarmColor;
            }
            set
            {
                if (SetProperty(ref _alarmColor, value))
                {
                }
            }
        }

        public string Color1
        {
            get
            {
                return _color1;
            }
            set
            {
                SetProperty(ref _color1, value);
            }
        }

        public string Color2
        {
            get
            {
                return _color2;
            }
            set
            {
                if (SetProperty(ref _color2, value))
                {
                }
            }
        }

        public string Color3
        {
            get
            {
                return _color3;
            }
            set
            {
                if (SetProperty(ref _color3, value))
                {
                }
            }
        }

        public double Angle
        {
            get
            {
                return _angle;
            }
            set
            {
                SetProperty(ref _angle, value);
            }
        }

        public int NumberOfDigits
        {
            get
            {
                return _numberOfDigits;
            }
            set
            {
                if (SetProperty(ref _numberOfDigits, value))
                {
                }
            }
        }


        public int NumberOfDecimals
        {
            get
            {
                return _numberOfDecimals;
            }
            set
            {
                // Only the upper end is clamped: 9 is stored as 6, while a negative value passes
                // through unchanged.
                if (value > 6) value = 6;
                if (SetProperty(ref _numberOfDecimals, value))
                {
                }
            }
        }

        public string FontName
        {
            get
            {
                return _fontName;
            }
            set
            {
                SetProperty(ref _fontName, value);
            }
        }

        public int FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                if (SetProperty(ref _fontSize, value))
                {
                }
            }
        }


        public int? MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                if (SetProperty(ref _minValue, value))
                {
                }
            }
        }


        public int? MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                if (SetProperty(ref _maxValue, value))
                {
                }
            }
        }


        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (SetProperty(ref _text, value))
                {
                }
            }
        }

        public SelectionPeriod GraphPeriod
        {
            get
            {
                return _graphPeriod;
            }
            set
            {
                if (SetProperty(ref _graphPeriod, value))
                {
                }
            }
        }

        public string Action1
        {
            get
            {
                return _action1;
            }
            set
            {
                if (SetProperty(ref _action1, value))
                {
                }
            }
        }


        public string Action2
        {
            get
            {
                return _action2;
            }
            set
            {
                if (SetProperty(ref _action2, value))
                {
                }
            }
        }

        /// <summary>
        /// Runtime-only slot for any object; XmlIgnore keeps it out of XML serialization, and its
        /// setter bypasses SetProperty.
        /// </summary>
        [XmlIgnore()]
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        } private object _tag;

        public virtual string LastEditor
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

        public virtual Screen Screen
        {
            get
            {
                return _screen;
            }
            set
            {
                _screen = value;
            }
        }

        /// <summary>
        /// Per-column validation: returns the message for columnName, or null when it is valid or
        /// has no rule. Each call also updates the _errors entry for that column.
        /// </summary>
        [XmlIgnore()]
        public override string this[string columnName]
        {
            get
            {
				
				// The old entry is removed before the rule runs, so a column that stays invalid
				// has its entry replaced, not added a second time, and a column that became valid
				// loses it.
				string ret = null;

                // clear any existing error for this property. raised later if there's still a problem.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);
                
                switch (columnName)
                {
                    case "SourceId1":
                        // Zero passes; only negative ids, such as -1, produce the message.
                        if (SourceId1 < 0)
                            ret = @"You must select a source 1.";
                        break;

					// Example: MinValue 10 and MaxValue 5 gives this message; MinValue 10 with
					// MaxValue null gives none.
					case "MinValue":
						if (MinValue != null && MaxValue != null && (int) MinValue > (int) MaxValue)
							ret = @"The minimum value can not be greater than the maximum value.";
						break;

					// Each bound clears only its own entry. After MinValue 10, MaxValue 5 flags
					// both columns, lowering MinValue to 3 clears the MinValue entry, but the
					// MaxValue entry stays until "MaxValue" is queried again.
					case "MaxValue":
						if (MinValue != null && MaxValue != null && (int)MaxValue < (int)MinValue)
							ret = @"The maximum value can not be less than the minimum value.";
						break;
                }

                // if there's an error, add it to the collection
                if (ret != null)
                    _errors.Add(columnName, ret);

                // Both notifications fire on every query, even for columns without a rule, because
                // any query may have added or removed an _errors entry.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return ret;
            }
        }
    
        /// <summary>
        /// Writes a change of the element to the debug output.
        /// </summary>
        private void Log(string message)
        {
            // GetType gives the runtime subclass, so setting Id to 5 on an image element writes
            // "ScreenImage Id set to 5". Debug.WriteLine is compiled out of builds without DEBUG
            // defined.
            System.Diagnostics.Debug.WriteLine(GetType().Name + message);
        }

        /// <summary>
        /// The designer's name for the horizontal position.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Left
        {
            // Writing Left goes through the XPos setter and so through SetProperty, not to the
            // field directly.
            get { return XPos; }
            set { XPos = value; }
        }

        /// <summary>
        /// The designer's name for the vertical position.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Top
        {
            get { return YPos; }
            set { YPos = value; }
        }

        /// <summary>
        /// The designer's name for the angle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double RotationAngle
        {
            get { return Angle; }
            set { Angle = value; }
        }

        /// <summary>
        /// The controls' name for the font.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string FontFamily
        {
            get { return FontName; }
            set { FontName = value; }
        }

        /// <summary>
        /// The controls' name for the font size.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int TextSize
        {
            get { return FontSize; }
            set { FontSize = value; }
        }

        /// <summary>
        /// The controls' name for the refresh interval.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int RefreshRate
        {
            get { return RefreshInterval; }
            set { RefreshInterval = value; }
        }

        /// <summary>
        /// The controls' name for the number of decimals.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Precision
        {
            get { return NumberOfDecimals; }
            // Because this goes through NumberOfDecimals, the clamp applies: setting Precision to
            // 8 reads back as 6.
            set { NumberOfDecimals = value; }
        }

        /// <summary>
        /// The controls' name for the first channel.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ChannelId
        {
            // Aliases only the first channel; ChannelId2 and ChannelId3 have no counterpart here.
            get { return ChannelId1; }
            set { ChannelId1 = value; }
        }

        /// <summary>
        /// The element's name in the designer; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Name { get; set; }

        /// <summary>
        /// The designer's data driver of the element; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string DriverInterface { get; set; }

        /// <summary>
        /// The designer's binding path of the element; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string BindingPath { get; set; }

        /// <summary>
        /// The designer's data interface of the element; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string DataInterface { get; set; }

        /// <summary>
        /// The designer's margin of the element; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Margin { get; set; }
    }
}
