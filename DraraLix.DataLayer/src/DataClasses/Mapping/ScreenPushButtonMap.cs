/*
 * Maps the push button screen element for Entity Framework, storing its ClickMethod property in a
 * ClickMethod column through the fragment that MapGeneral configures.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Push Button
    public class ScreenPushButtonMap : EntityTypeConfiguration<ScreenPushButton>
    {
        public ScreenPushButtonMap()
        {
            // The lambda only forwards the fragment, so further column settings belong in
            // MapGeneral.
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenPushButton> s)
        {
            s.Property(t => t.ClickMethod)
                .HasColumnName("ClickMethod");
        }
    }
}
#pragma warning restore 1591
