/*
 * Maps the toggle switch screen element for Entity Framework: Image is named inside the mapping
 * fragment, OnIsOk is registered, and TextOn and TextOff are capped at 20 characters.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Toggle Switch
    public class ScreenToggleSwitchMap : EntityTypeConfiguration<ScreenToggleSwitch>
    {
        public ScreenToggleSwitchMap()
        {
            this.Map(s => MapGeneral(s));

            // Properties
            this.Property(t => t.OnIsOk);

            // Table & Column Mappings
            this.Property(t => t.TextOn)
                .HasMaxLength(20);
            this.Property(t => t.TextOff)
                .HasMaxLength(20);
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenToggleSwitch> s)
        {
            s.Property(t => t.Image)
                .HasColumnName("Image");
        }
    }
}
#pragma warning restore 1591
