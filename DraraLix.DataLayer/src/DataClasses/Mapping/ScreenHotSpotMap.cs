/*
 * Maps the hot-spot screen element for Entity Framework, sending its HotSpotMethod property to a
 * column named HotSpotMethod through the mapping fragment built in MapGeneral.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Hot Spot
    public class ScreenHotSpotMap : EntityTypeConfiguration<ScreenHotSpot>
    {
        public ScreenHotSpotMap()
        {
            // Table & Column Mappings
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenHotSpot> s)
        {
            // This is the only property configured inside the fragment.
            s.Property(t => t.HotSpotMethod)
                .HasColumnName("HotSpotMethod");
        }
    }
}
#pragma warning restore 1591
