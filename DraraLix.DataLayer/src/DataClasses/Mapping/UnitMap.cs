/*
 * Configures, through the Entity Framework fluent API, how Unit maps to the Unit table: Id is the
 * key, and each listed property is bound to a same-named column.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class UnitMap : EntityTypeConfiguration<Unit>
    {
        public UnitMap()
        {
            HasKey(t => t.Id);
            // LastEditor is configured twice; both calls reach one property configuration, giving
            // a 30-character limit plus its column name.
            Property(t => t.LastEditor).HasMaxLength(30);
            ToTable("Unit");
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.Abbreviation).HasColumnName("Abbreviation");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.Category).HasColumnName("Category");
            Property(t => t.BaseUnitId).HasColumnName("BaseUnitId");
            Property(t => t.ConversionFactor).HasColumnName("ConversionFactor");
            Property(t => t.DeltaAllowed).HasColumnName("DeltaAllowed");
            Property(t => t.LastEditor).HasColumnName("LastEditor");
            Property(t => t.LastEditDate).HasColumnName("LastEditDate");
            Property(t => t.UsageType).HasColumnName("UsageType");
        }
    }
}
