using System;
using System.ComponentModel.DataAnnotations.Schema;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    // Values of a PQDIF record that PqdifHandler carries from the file to its OleDb insert
    // statements. They are not part of the entity model.

    public partial class ChannelDefinition
    {
        /// <summary>
        /// [NotMapped] keeps Entity Framework from reading or writing these members; they live only
        /// as long as the object and start at their type's default.
        /// </summary>
        [NotMapped]
        public Guid QuantityID { get; set; }

        [NotMapped]
        public Guid VoltageClassID { get; set; }

        [NotMapped]
        public Guid ConfigurationID { get; set; }

        [NotMapped]
        public Guid QuantityMeasuredId { get; set; }

        [NotMapped]
        public string PhaseDescription { get; set; }
    }

    public partial class SeriesDefinition
    {
        [NotMapped]
        public int HintDimensionality { get; set; }

        [NotMapped]
        public double Offset { get; set; }

        [NotMapped]
        public double Slope { get; set; }

        [NotMapped]
        public long Multiplier { get; set; }

        [NotMapped]
        public string Label { get; set; }
    }

    public partial class SeriesInstance
    {
        [NotMapped]
        public int ValueIndex { get; set; }

        [NotMapped]
        public double TimeRangeScalar { get; set; }

        /// <summary>
        /// A SeriesInstance carries its own Slope, apart from the Slope of SeriesDefinition.
        /// </summary>
        [NotMapped]
        public double Slope { get; set; }

        [NotMapped]
        public StorageMethod StorageMethod { get; set; }

        [NotMapped]
        public int Duration { get; set; }

        /// <summary>
        /// uint, so all 32 bits of the flags fit without a sign bit.
        /// </summary>
        [NotMapped]
        public uint DataQualityFlags { get; set; }
    }
}
