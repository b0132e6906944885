/*
 * Maps the graph screen element for Entity Framework: the constructor passes this type's mapping
 * fragment to MapGeneral, which names the GraphMethod column.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens Items Graph
    public class ScreenGraphElementMap : EntityTypeConfiguration<ScreenGraphElement>
    {
        public ScreenGraphElementMap()
        {
            this.Map(s => MapGeneral(s));
        }
        private static void MapGeneral(System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<DraraLix.DataLayer.DataClasses.ScreenGraphElement> s)
        {
            // Changing this string changes the column Entity Framework reads and writes for
            // GraphMethod.
            s.Property(t => t.GraphMethod)
                .HasColumnName("GraphMethod");
        }
    }
}
#pragma warning restore 1591
