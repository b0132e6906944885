/*
 * Maps the text screen element for Entity Framework, storing its TextMethod property in a column
 * named TextMethod through the fragment the constructor passes to MapGeneral.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Text
    public class ScreenTextElementMap : EntityTypeConfiguration<ScreenTextElement>
    {
        public ScreenTextElementMap()
        {
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenTextElement> s)
        {
            // Only the column name is set here.
            s.Property(t => t.TextMethod)
                .HasColumnName("TextMethod");
        }
    }
}
#pragma warning restore 1591
