/*
 * Configures the EF6 mapping of Sched_Scheduler_State to the quartz.Sched_Scheduler_State table,
 * keyed by scheduler name plus instance name, with both key strings required and length-capped.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Scheduler_StateMap : EntityTypeConfiguration<Sched_Scheduler_State>
    {
        public Sched_Scheduler_StateMap()
        {
            // Primary Key
            this.HasKey(t => new { t.Sched_Name, t.Instance_Name });

            // Properties
            this.Property(t => t.Sched_Name)
                .IsRequired()
                .HasMaxLength(100);

            this.Property(t => t.Instance_Name)
                .IsRequired()
                .HasMaxLength(200);

            // Table & Column Mappings
            this.ToTable("Sched_Scheduler_State", "quartz");
            this.Property(t => t.Sched_Name).HasColumnName("SCHED_NAME");
            this.Property(t => t.Instance_Name).HasColumnName("INSTANCE_NAME");
            // Last_Checkin_Time and Checkin_Interval get only a column name, so their column types
            // and nullability follow EF conventions for their property types.
            this.Property(t => t.Last_Checkin_Time).HasColumnName("LAST_CHECKIN_TIME");
            this.Property(t => t.Checkin_Interval).HasColumnName("CHECKIN_INTERVAL");
        }
    }
}
