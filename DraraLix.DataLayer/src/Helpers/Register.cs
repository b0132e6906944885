/*
 * Describes one device register as a bindable data item. Most properties store into private fields
 * through the base class's SetProperty. A second set of names reads and writes those same
 * properties, and further plain auto-properties hold settings with no private field. RegisterGroup
 * writes IsSelected and Interval on every register whose Group matches its own, so these two often
 * change from outside this class.
 */
using DraraLix.DataLayer.DataClasses;
using System;

namespace DraraLix.DataLayer.Helpers
{
    public class Register : BaseDataClass
    {
        private string _tag;
        private int _unitFactorRegister;
        private double _unitFactor;
        private ChannelTypes _channelType;
        private string _eclFunction;
        private string _unit;
        private int _numberOfWords;
        private ModbusDataTypes _dataType;
        private string _group;
        private string _description;
        private int _number;
        private RegisterTypes _type;
        private int _interval;
        private bool _isSelected;


        public Register()
        {

        }

        /// <summary>
        /// The measurement's name: the device tag, characteristic and type joined by dots.
        /// </summary>
        public string MeasurementName { get; set; }

        /// <summary>
        /// MeasurementName, MeasurementCharacteristic and MeasurementType are plain
        /// auto-properties: setting them bypasses SetProperty, and nothing here builds
        /// MeasurementName from the other two.
        /// </summary>
        public string MeasurementCharacteristic { get; set; }

        public string MeasurementType { get; set; }

        public string Tag
        {
            get { return _tag; }
            set { SetProperty(ref _tag, value, nameof(Tag)); }
        }

        public RegisterTypes Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value, nameof(Type)); }
        }

        public int Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value, nameof(Number)); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, nameof(Description)); }
        }

        /// <summary>
        /// RegisterGroup compares this with string Equals, which is case-sensitive, and calls
        /// Equals on it, so it must not be null while the register is in a device's list.
        /// </summary>
        public string Group
        {
            get { return _group; }
            set { SetProperty(ref _group, value, nameof(Group)); }
        }

        public ModbusDataTypes DataType
        {
            get { return _dataType; }
            set { SetProperty(ref _dataType, value, nameof(DataType)); }
        }

        public int NumberOfWords
        {
            get { return _numberOfWords; }
            set { SetProperty(ref _numberOfWords, value, nameof(NumberOfWords)); }
        }

        public string Unit
        {
            get { return _unit; }
            set { SetProperty(ref _unit, value, nameof(Unit)); }
        }

        public string EclFunction
        {
            get { return _eclFunction; }
            set { SetProperty(ref _eclFunction, value, nameof(EclFunction)); }
        }

        public ChannelTypes ChannelType
        {
            get { return _channelType; }
            set { SetProperty(ref _channelType, value, nameof(ChannelType)); }
        }

        public int UnitFactorRegister
        {
            get { return _unitFactorRegister; }
            set { SetProperty(ref _unitFactorRegister, value, nameof(UnitFactorRegister)); }
        }

        public double UnitFactor
        {
            get { return _unitFactor; }
            set { SetProperty(ref _unitFactor, value, nameof(UnitFactor)); }
        }

        /// <summary>
        /// Also overwritten by RegisterGroup whenever the matching group's Interval or IsSelected
        /// changes, so a value set on one register lasts only until then.
        /// </summary>
        public int Interval
        {
            get { return _interval; }
            set { SetProperty(ref _interval, value, nameof(Interval)); }
        }

        /// <summary>
        /// Set in bulk by RegisterGroup; Active is another name for this same value.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, nameof(IsSelected)); }
        }

        /// <summary>
        /// Returns null for every column name, so no column of a register has message text.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                return null;
            }
        }

        // Members the source wizard (008) reads a device file's registers into: views over the members
        // above, the rest kept here.
        public int Address { get { return Number; } set { Number = value; } }
        /// <summary>
        /// Each of these forwards to the property named in its body: setting Active = true runs the
        /// IsSelected setter, and reading IsSelected afterwards gives true; there is no separate
        /// storage to keep in step.
        /// </summary>
        public RegisterTypes RegisterType { get { return Type; } set { Type = value; } }
        public string Name { get { return Tag; } set { Tag = value; } }
        public string UomCode { get { return Unit; } set { Unit = value; } }
        public ModbusDataTypes ModbusDataType { get { return DataType; } set { DataType = value; } }
        public int Length { get { return NumberOfWords; } set { NumberOfWords = value; } }
        public double Factor { get { return UnitFactor; } set { UnitFactor = value; } }
        public bool Active { get { return IsSelected; } set { IsSelected = value; } }
        /// <summary>
        /// From here down each property has its own auto-property storage: Multiplier is
        /// independent of Factor and UnitFactor, and none of these go through SetProperty.
        /// </summary>
        public int Multiplier { get; set; }
        public string UnitId { get; set; }
        public string ManufacturerId { get; set; }
        public int DecimalPlaces { get; set; }
        public int BitIndex { get; set; }
        public bool IsContinueReg { get; set; }
        public int Continue { get; set; }
        public int Timeout { get; set; }
        /// <summary>A register the source already reads (the wizard adding channels to it).</summary>
        public bool IsEnabled { get; set; }
    }
}
