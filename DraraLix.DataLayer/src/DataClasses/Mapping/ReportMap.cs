/*
 * Maps Report to the Report table for Entity Framework, keyed on Id, with length limits on four
 * text properties and each column named explicitly.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class ReportMap : EntityTypeConfiguration<Report>
    {
        public ReportMap()
        {
            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(t => t.Title)
                .HasMaxLength(50);

            // These length limits size the columns when the database is generated, and Entity
            // Framework validation on SaveChanges rejects a longer Description, Version or
            // LastEditor, as it does for Title.
            this.Property(t => t.Description)
                .HasMaxLength(250);

            this.Property(t => t.Version)
                .HasMaxLength(250);

            this.Property(t => t.LastEditor)
                .HasMaxLength(30);

            // Table & Column Mappings
            this.ToTable("Report");
            this.Property(t => t.Id).HasColumnName("ID");
            // Apart from ID, each column name equals its property name, so these calls restate the
            // convention.
            this.Property(t => t.Title).HasColumnName("Title");
            this.Property(t => t.Description).HasColumnName("Description");
            // File gets no length limit, so it keeps the provider's default size for its type.
            this.Property(t => t.File).HasColumnName("File");
            this.Property(t => t.Version).HasColumnName("Version");
            this.Property(t => t.LastEditor).HasColumnName("LastEditor");
            this.Property(t => t.LastEditDate).HasColumnName("LastEditDate");
        }
    }
}
