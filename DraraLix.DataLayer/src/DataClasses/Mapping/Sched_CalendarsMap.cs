/*
 * Maps Sched_Calendar to the Sched_Calendars table, keyed on scheduler name plus calendar name, so
 * one calendar name can appear under several schedulers.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_CalendarsMap : EntityTypeConfiguration<Sched_Calendar>
    {
        public Sched_CalendarsMap()
        {
            // Primary Key
            this.HasKey(t => new { t.Sched_Name, t.Calendar_Name });

            // Properties
            this.Property(t => t.Sched_Name)
                .IsRequired()
                .HasMaxLength(100);

            // Calendar_Name allows 200 characters, and Find takes Sched_Name first, then
            // Calendar_Name.
            this.Property(t => t.Calendar_Name)
                .IsRequired()
                .HasMaxLength(200);

            // Table & Column Mappings
            this.ToTable("Sched_Calendars");
            this.Property(t => t.Sched_Name).HasColumnName("Sched_Name");
            this.Property(t => t.Calendar_Name).HasColumnName("Calendar_Name");
            this.Property(t => t.Calendar).HasColumnName("Calendar");
        }
    }
}
