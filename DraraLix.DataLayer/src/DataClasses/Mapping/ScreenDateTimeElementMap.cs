/*
 * Maps the date-time screen element for Entity Framework, storing its DateTimeMethod property in a
 * column of the same name; warning 1591 (missing XML comments) is off throughout.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Date Time
    public class ScreenDateTimeElementMap : EntityTypeConfiguration<ScreenDateTimeElement>
    {
        public ScreenDateTimeElementMap()
        {
            // Map passes this type's mapping fragment to MapGeneral.
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenDateTimeElement> s)
        {
            s.Property(t => t.DateTimeMethod)
                .HasColumnName("DateTimeMethod");
        }
    }
}
#pragma warning restore 1591
