/*
 * Graph element on a screen. It reuses the stored settings of the shared element and adds unstored
 * axis units and a description. A block of Get/Set methods gives the graph control access to the
 * stored properties under its own names: background, foreground, limit and line colours, text
 * size, title and graph period. Every setter assigns the stored property, so SetProperty and its
 * notifications run as they would for a direct assignment. Validation is narrowed by this class's
 * own indexer override.
 */
using System.Xml.Serialization;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class ScreenGraphElement : ScreenElement
    {
        // Constructor
        public ScreenGraphElement()
        {
        }

        /// <summary>
        /// This override replaces the base indexer completely. Only SourceId1 is checked, so the
        /// base MinValue/MaxValue range rule never runs for a graph, and querying those columns
        /// returns null and clears any entry they had.
        /// </summary>
        [XmlIgnore()]
        public override string this[string columnName]
        {
            get
            {
                string ret = null;

                // clear any existing error for this property. raised later if there's still a problem.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);
                
                switch (columnName)
                {
                    case "SourceId1":
                        if (SourceId1 < 0)
                            ret = @"You must select a source 1.";
                        break;
                }

                // if there's an error, add it to the collection
                if (ret != null)
                    _errors.Add(columnName, ret);

                // Raised after every query, as in the base, since _errors may have changed.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return ret;
            }
        }

        /// <summary>
        /// The designer's name for the graph period.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DraraLix.DataLayer.Helpers.SelectionPeriod SelectionPeriod
        {
            // The designer's SelectionPeriod reads and writes the stored GraphPeriod, so both
            // names always show the same value.
            get { return GraphPeriod; }
            set { GraphPeriod = value; }
        }

        /// <summary>
        /// The graph's description in the designer; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Description { get; set; }

        /// <summary>
        /// The x axis unit; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string UnitX { get; set; }

        /// <summary>
        /// The y axis unit; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string UnitY { get; set; }

        // The graph control reads and writes its stored settings through these methods.
        public int GetId() { return Id; }
        /// <summary>
        /// The getters return stored properties unchanged, so a value set through a designer alias
        /// or a Set method here reads back the same way.
        /// </summary>
        public int GetScreenId() { return ScreenId; }
        public double GetAngle() { return Angle; }
        public string GetBackgroundRgbString() { return BackgroundColor; }
        /// <summary>
        /// Foreground maps to DefaultColor, not to a separate field.
        /// </summary>
        public string GetForegroundRgbString() { return DefaultColor; }
        /// <summary>
        /// The limit colour is the stored AlarmColor.
        /// </summary>
        public string GetLimitRgbString() { return AlarmColor; }
        public string GetLine1RgbString() { return Color1; }
        public string GetLine2RgbString() { return Color2; }
        public string GetLine3RgbString() { return Color3; }
        public string GetFontName() { return FontName; }
        /// <summary>
        /// Text size is the stored FontSize, the same value the base TextSize alias exposes.
        /// </summary>
        public int GetTextSize() { return FontSize; }
        public DraraLix.DataLayer.Helpers.SelectionPeriod GetGraphPeriod() { return GraphPeriod; }
        public double GetLowerLimit() { return LowerLimit; }
        public double GetUpperLimit() { return UpperLimit; }
        public int? GetMinValue() { return MinValue; }
        public int? GetMaxValue() { return MaxValue; }
        /// <summary>
        /// The graph title is kept in the shared Text column.
        /// </summary>
        public string GetTitle() { return Text; }
        public void SetAngle(double value) { Angle = value; }
        public void SetBackgroundColor(string value) { BackgroundColor = value; }
        public void SetForegroundColor(string value) { DefaultColor = value; }
        public void SetLimitColor(string value) { AlarmColor = value; }
        public void SetLine1Color(string value) { Color1 = value; }
        public void SetLine2Color(string value) { Color2 = value; }
        public void SetLine3Color(string value) { Color3 = value; }
        public void SetFontName(string value) { FontName = value; }
        public void SetTextSize(int value) { FontSize = value; }
        public void SetGraphPeriod(DraraLix.DataLayer.Helpers.SelectionPeriod value) { GraphPeriod = value; }
        public void SetLowerLimit(double value) { LowerLimit = value; }
        public void SetUpperLimit(double value) { UpperLimit = value; }
        /// <summary>
        /// These take a plain int, so they always store a bound; only the MinValue/MaxValue
        /// properties can set one back to null. They also skip the min-to-max comparison, because
        /// this class's indexer does not check it.
        /// </summary>
        public void SetMinValue(int value) { MinValue = value; }
        public void SetMaxValue(int value) { MaxValue = value; }
        public void SetTitle(string value) { Text = value; }
    }
}
