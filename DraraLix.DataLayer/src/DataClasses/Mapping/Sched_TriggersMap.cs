/*
 * Maps the Sched_Trigger entity onto the SCHED_TRIGGERS table for Entity Framework. It sets a
 * three-part composite key, marks the key strings as required, caps string lengths and gives every
 * listed property an upper-case column name.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_TriggersMap : EntityTypeConfiguration<Sched_Trigger>
    {
        public Sched_TriggersMap()
        {
            // The order of the anonymous type's members sets the key column order. Two rows may
            // share a trigger name if their scheduler name or trigger group differs.
            HasKey(t => new {
                Sched_Name = t.Sched_Name,
                Trigger_Name  = t.Trigger_Name,
                Trigger_Group = t.Trigger_Group,
            });

            // A null in any key column fails validation when the entity is saved.
            Property(t => t.Sched_Name).IsRequired().HasMaxLength(100);
            Property(t => t.Trigger_Name).IsRequired().HasMaxLength(150);
            Property(t => t.Trigger_Group).IsRequired().HasMaxLength(150);

            Property(t => t.Job_Name).HasMaxLength(150);
            Property(t => t.Job_Group).HasMaxLength(150);
            Property(t => t.Description).HasMaxLength(250);

            // A value longer than the limit, such as a 9-character type, fails validation before
            // it is saved.
            Property(t => t.Trigger_State).HasMaxLength(16);
            Property(t => t.Trigger_Type).HasMaxLength(8);

            Property(t => t.Calendar_Name).HasMaxLength(200);

            // Table & Column Mappings
            ToTable("SCHED_TRIGGERS");
            Property(t => t.Sched_Name).HasColumnName("SCHED_NAME");
            Property(t => t.Job_Name).HasColumnName("JOB_NAME");
            Property(t => t.Job_Group).HasColumnName("JOB_GROUP");
            Property(t => t.Description).HasColumnName("DESCRIPTION");
            // The properties from here on that have no length limit get their column types from
            // the entity's property types.
            Property(t => t.Next_Fire_Time).HasColumnName("NEXT_FIRE_TIME");
            Property(t => t.Prev_Fire_Time).HasColumnName("PREV_FIRE_TIME");
            Property(t => t.Priority).HasColumnName("PRIORITY");
            Property(t => t.Trigger_State).HasColumnName("TRIGGER_STATE");
            Property(t => t.Trigger_Type).HasColumnName("TRIGGER_TYPE");
            Property(t => t.Start_Time).HasColumnName("START_TIME");
            Property(t => t.End_Time).HasColumnName("END_TIME");
            Property(t => t.Calendar_Name).HasColumnName("CALENDAR_NAME");
            Property(t => t.Misfire_Instr).HasColumnName("MISFIRE_INSTR");
            Property(t => t.Job_Data).HasColumnName("JOB_DATA");
            Property(t => t.Trigger_Name).HasColumnName("TRIGGER_NAME");
            Property(t => t.Trigger_Group).HasColumnName("TRIGGER_GROUP");
        }
    }
}
