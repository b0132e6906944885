/*
 * Maps the numeric display screen element for Entity Framework; the constructor passes this type's
 * mapping fragment to MapGeneral, which ties NumericDisplayMethod to its column.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Numeric Display
    public class ScreenNumericDisplayMap : EntityTypeConfiguration<ScreenNumericDisplay>
    {
        public ScreenNumericDisplayMap()
        {
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenNumericDisplay> s)
        {
            // The string decides which database column holds the value.
            s.Property(t => t.NumericDisplayMethod)
                .HasColumnName("NumericDisplayMethod");
        }
    }
}
#pragma warning restore 1591
