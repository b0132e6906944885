/*
 * Maps the value display screen element for Entity Framework, storing ValueDisplayMethod in a
 * column of the same name through the fragment that MapGeneral configures.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Value Display
    public class ScreenValueDisplayMap : EntityTypeConfiguration<ScreenValueDisplay>
    {
        public ScreenValueDisplayMap()
        {
            // Map passes this type's mapping fragment to MapGeneral.
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenValueDisplay> s)
        {
            s.Property(t => t.ValueDisplayMethod)
                .HasColumnName("ValueDisplayMethod");
        }
    }
}
#pragma warning restore 1591
