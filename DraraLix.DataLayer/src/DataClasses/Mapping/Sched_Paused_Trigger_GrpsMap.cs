/*
 * Maps Sched_Paused_Trigger_Grp to qrtz_paused_trigger_grps, where each row is one pair of
 * scheduler name and trigger group, and the composite key stops the same pair from appearing
 * twice.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Paused_Trigger_GrpsMap : EntityTypeConfiguration<Sched_Paused_Trigger_Grp>
    {
        public Sched_Paused_Trigger_GrpsMap()
        {
            
            // Primary Key 
            this.HasKey(t => new { t.Sched_Name, t.Trigger_Group });

            this.Property(t => t.Sched_Name).IsRequired().HasMaxLength(100);
            // Trigger_Group uses the same 150-character cap as Job_Group in Sched_Job_DetailsMap.
            this.Property(t => t.Trigger_Group).IsRequired().HasMaxLength(150);

            // Table & Column Mappings
            this.ToTable("qrtz_paused_trigger_grps");
            this.Property(t => t.Sched_Name).HasColumnName("sched_name");
            this.Property(t => t.Trigger_Group).HasColumnName("trigger_group");
        }
    }
}
