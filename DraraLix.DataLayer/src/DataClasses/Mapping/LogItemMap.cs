/*
 * Tells Entity Framework how to store LogItem entities: Id is the key, text lengths are capped,
 * each stored property maps to a named column of the LogItems table, and three properties are left
 * out of the schema.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class LogItemMap : EntityTypeConfiguration<LogItem>
    {
        public LogItemMap()
        {
            HasKey(x => x.Id);
            // These limits set the column widths: 250 characters here and for Function and
            // Message, 50 for AcknowledgedBy.
            Property(x => x.Class).HasMaxLength(250);
            Property(x => x.Function).HasMaxLength(250);
            Property(x => x.Message).HasMaxLength(250);
            Property(x => x.AcknowledgedBy).HasMaxLength(50);

            ToTable("LogItems");
            Property(x => x.Id)
                .HasColumnName("ID");
            Property(x => x.Timestamp).HasColumnName("Timestamp");
            Property(x => x.Class)
                .HasColumnName("Class");
            Property(x => x.Function)
                .HasColumnName("Function");
            Property(x => x.Message)
                .HasColumnName("Message");
            Property(x => x.AcknowledgedBy)
                .HasColumnName("AcknowledgedBy");
            Property(x => x.AcknowledgedDate)
                .HasColumnName("AcknowledgedDate");
            Property(x => x.CategoryValue)
                .HasColumnName("CategoryValue");
            Property(x => x.LevelValue)
                .HasColumnName("LevelValue");
            // Category and Level get no columns; only CategoryValue and LevelValue are stored, so
            // queries must filter on those two.
            Ignore(x => x.Category);
            Ignore(x => x.Level);
            // IsAcknowledged is not stored either.
            Ignore(x => x.IsAcknowledged);
        }
    }
}
