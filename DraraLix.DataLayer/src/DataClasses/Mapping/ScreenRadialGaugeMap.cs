/*
 * Maps the radial gauge screen element for Entity Framework, storing RadialGaugeMethod in a column
 * of the same name through the fragment passed to MapGeneral.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Radial Gauges
    public class ScreenRadialGaugeMap : EntityTypeConfiguration<ScreenRadialGauge>
    {
        public ScreenRadialGaugeMap()
        {
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenRadialGauge> s)
        {
            // Only the column name is set here, with no length or required rule.
            s.Property(t => t.RadialGaugeMethod)
                .HasColumnName("RadialGaugeMethod");
        }
    }
}
#pragma warning restore 1591
