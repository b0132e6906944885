/*
 * Configures how Entity Framework maps Sched_Fired_Trigger entities: a composite key, required and
 * maximum-length rules for the string properties, and the table and column names. All rules are
 * set in the constructor, so they apply only when an instance is registered with a model builder.
 * Table and column names are read at run time from Support.ManifestResourceLoader by numeric index
 * instead of being written inline.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Fired_TriggersMap : EntityTypeConfiguration<Sched_Fired_Trigger>
    {
        public Sched_Fired_TriggersMap()
        {
            // Primary Key
            this.HasKey(t => new { Sched_Name = t.Sched_Name, Entry_Id = t.Entry_Id });

            // Properties
            this.Property(t => t.Sched_Name)
                .IsRequired()
                .HasMaxLength(100);

            this.Property(t => t.Entry_Id)
                .IsRequired()
                .HasMaxLength(95);

            // These strings lack IsRequired, so they map to nullable columns, each with its own
            // maximum length.
            this.Property(t => t.Trigger_Name)
                .HasMaxLength(150);

            this.Property(t => t.Trigger_Group)
                .HasMaxLength(150);

            this.Property(t => t.Instance_Name)
                .HasMaxLength(200);

            this.Property(t => t.State)
                .HasMaxLength(16);

            this.Property(t => t.Job_Name)
                .HasMaxLength(150);

            this.Property(t => t.Job_Group)
                .HasMaxLength(150);

            // Table & Column Mappings
            this.ToTable("" + Support.ManifestResourceLoader.GetString2(6637) + "");
            this.Property(t => t.Sched_Name).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6375) + "");
            this.Property(t => t.Entry_Id).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6678) + "");
            this.Property(t => t.Trigger_Name).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6396) + "");
            this.Property(t => t.Trigger_Group).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6421) + "");
            this.Property(t => t.Instance_Name).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6695) + "");
            // Fired_Time, Sched_Time, Priority, Is_Nonconcurrent and Requests_Recovery have no
            // rules above, so only their column names are set here. Their types and nullability
            // follow the entity's property types by convention.
            this.Property(t => t.Fired_Time).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6722) + "");
            this.Property(t => t.Sched_Time).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6743) + "");
            this.Property(t => t.Priority).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6764) + "");
            this.Property(t => t.State).HasColumnName("" + Support.ManifestResourceLoader.GetString2(3860) + "");
            this.Property(t => t.Job_Name).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6781) + "");
            this.Property(t => t.Job_Group).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6798) + "");
            this.Property(t => t.Is_Nonconcurrent).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6817) + "");
            this.Property(t => t.Requests_Recovery).HasColumnName("" + Support.ManifestResourceLoader.GetString2(6850) + "");
        }
    }
}
