/*
 * Configures how Entity Framework maps Sched_Job_Detail to the qrtz_job_details table. The
 * constructor sets a three-part composite key, required flags and length caps on the string
 * properties, and an explicit lower-case column name for each listed property.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Job_DetailsMap: EntityTypeConfiguration<Sched_Job_Detail>
    {
        public Sched_Job_DetailsMap()
        {

            // Primary Key 
            this.HasKey(j => new { j.Sched_Name, j.Job_Name, j.Job_Group });

            // The three key parts must be present and are capped at 100, 150 and 150 characters,
            // so these lengths should match the existing table's column sizes.
            this.Property(j => j.Sched_Name).IsRequired().HasMaxLength(100);
            this.Property(j => j.Job_Name).IsRequired().HasMaxLength(150);
            this.Property(j => j.Job_Group).IsRequired().HasMaxLength(150);
            // These two strings have no IsRequired call, so they stay nullable and only their
            // length is capped.
            this.Property(j => j.Description).HasMaxLength(250);
            this.Property(j => j.Job_Class_Name).HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("qrtz_job_details");
            this.Property(j => j.Sched_Name).HasColumnName("sched_name");
            this.Property(j => j.Job_Name).HasColumnName("job_name");
            this.Property(j => j.Job_Group).HasColumnName("job_group");
            this.Property(j => j.Description).HasColumnName("description");
            this.Property(j => j.Job_Class_Name).HasColumnName("job_class_name");
            // The flag and data columns only get a column name; their store types follow from the
            // entity's property types.
            this.Property(j => j.Is_Durable).HasColumnName("is_durable");
            this.Property(j => j.Is_Nonconcurrent).HasColumnName("is_nonconcurrent");
            this.Property(j => j.Is_Update_Data).HasColumnName("is_update_data");
            this.Property(j => j.Requests_Recovery).HasColumnName("requests_recovery");
            this.Property(j => j.Job_Data).HasColumnName("job_data");
        }
    }
}
