/*
 * Maps the switch screen element for Entity Framework: Image gets an explicit column name in the
 * mapping fragment, while IsOpen, OpenIsOk, AngleOpen and AngleClosed are only registered at type
 * level.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items State Switches
    public class ScreenSwitchMap : EntityTypeConfiguration<ScreenSwitch>
    {
        public ScreenSwitchMap()
        {
            this.Map(s => MapGeneral(s));

            // Properties
            this.Property(t => t.IsOpen);

            // Table & Column Mappings
            this.Property(t => t.OpenIsOk);
            this.Property(t => t.AngleOpen);
            this.Property(t => t.AngleClosed);
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenSwitch> s)
        {
            s.Property(t => t.Image)
                .HasColumnName("Image");
        }
    }
}
#pragma warning restore 1591
