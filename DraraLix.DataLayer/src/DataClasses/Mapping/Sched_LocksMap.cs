/*
 * Maps Sched_Lock to the qrtz_locks table, keyed by scheduler name plus lock name, so a lock name
 * must be unique only within one scheduler.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_LocksMap: EntityTypeConfiguration<Sched_Lock>
    {
        public Sched_LocksMap()
        {

            // Primary Key 
            this.HasKey(t => new { t.Sched_Name, t.Lock_Name });

            this.Property(t => t.Sched_Name).IsRequired().HasMaxLength(100);
            // Lock names are capped at 40 characters, far shorter than the other name columns.
            this.Property(t => t.Lock_Name).IsRequired().HasMaxLength(40);

            // Table & Column Mappings
            this.ToTable("qrtz_locks");
            this.Property(t => t.Sched_Name).HasColumnName("sched_name");
            this.Property(t => t.Lock_Name).HasColumnName("lock_name");
        }
    }
}
