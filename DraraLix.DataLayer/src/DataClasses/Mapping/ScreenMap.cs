#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    
    // Screens
    public class ScreenMap : EntityTypeConfiguration<Screen>
    {
        public ScreenMap()
        {
            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(t => t.LastEditor)
                .HasMaxLength(30);

            // Table & Column Mappings
            this.ToTable("Screens");
            // The key maps to column "ID" rather than the property name, so queries and inserts
            // depend on this exact column name.
            this.Property(t => t.Id)
                .HasColumnName("ID");
            this.Property(t => t.Name)
                .HasColumnName("Name");
            this.Property(t => t.Title)
                .HasColumnName("Title");
            // Description is mapped as maximum length, so EF validation sets no limit and any
            // schema EF generates uses the maximum length.
            this.Property(t => t.Description)
                .HasColumnName("Description")
                .IsMaxLength();
            this.Property(t => t.BackgroundImageFile)
                .HasColumnName("BackgroundImageFile");
            // No length limit is set, so the column's own type decides how large a stored image
            // may be.
            this.Property(t => t.BackgroundImageBytes)
                .HasColumnName("BackgroundImageBytes");
            // The 30-character limit on LastEditor is set above under Properties and applies
            // together with this column name.
            this.Property(t => t.LastEditor)
                .HasColumnName("LastEditor");
            this.Property(t => t.LastEditDate)
                .HasColumnName("LastEditDate");
        }
    }
}
#pragma warning restore 1591
