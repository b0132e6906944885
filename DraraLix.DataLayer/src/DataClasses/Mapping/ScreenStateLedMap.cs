/*
 * Maps the state LED screen element for Entity Framework, putting its OnIsOk property in a column
 * named OnIsOk.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items State Led
    public class ScreenStateLedMap : EntityTypeConfiguration<ScreenStateLed>
    {
        public ScreenStateLedMap()
        {
            this.Map(s => MapGeneral(s));

            // Properties
            this.Property(t => t.OnIsOk);
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenStateLed> s)
        {
            s.Property(t => t.OnIsOk)
                .HasColumnName("OnIsOk");
        }
    }
}
#pragma warning restore 1591
