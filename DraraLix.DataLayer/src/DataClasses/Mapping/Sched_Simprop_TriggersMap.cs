/*
 * Maps the Sched_Simprop_Trigger entity onto the sched_simprop_triggers table through Entity
 * Framework's fluent configuration, setting a composite key, string length limits and lowercase
 * column names.
 */
#pragma warning disable 1591

namespace DraraLix.DataLayer.DataClasses.Mapping
{
	using System.Data.Entity.ModelConfiguration;
	
	public class Sched_Simprop_TriggersMap : EntityTypeConfiguration<Sched_Simprop_Trigger>
	{
		public Sched_Simprop_TriggersMap()
		{
			// Primary Key
			this.HasKey(t => new { t.Sched_Name, t.Trigger_Name, t.Trigger_Group });

			// Properties
			this.Property(t => t.Sched_Name).IsRequired().HasMaxLength(100);

			// The three key columns must all be present and non-null, so together they give a key
			// of up to 100 + 150 + 150 = 400 characters.
			this.Property(t => t.Trigger_Name).IsRequired().HasMaxLength(150);

			this.Property(t => t.Trigger_Group).IsRequired().HasMaxLength(150);

			// The string property columns are optional but sized to 512 characters.
			this.Property(t => t.Str_Prop_1).HasMaxLength(512);

			this.Property(t => t.Str_Prop_2).HasMaxLength(512);

			this.Property(t => t.Str_Prop_3).HasMaxLength(512);

			// Table & Column Mappings
			this.ToTable("sched_simprop_triggers");

			// Without these calls the columns would take the entity's property names as they
			// stand.
			this.Property(t => t.Sched_Name).HasColumnName("sched_name");
			this.Property(t => t.Trigger_Name).HasColumnName("trigger_name");
			this.Property(t => t.Trigger_Group).HasColumnName("trigger_group");
			this.Property(t => t.Str_Prop_1).HasColumnName("str_prop_1");
			this.Property(t => t.Str_Prop_2).HasColumnName("str_prop_2");
			this.Property(t => t.Str_Prop_3).HasColumnName("str_prop_3");
			// The remaining properties set only a column name, so their nullability and store type
			// follow the entity's property types by convention.
			this.Property(t => t.Int_Prop_1).HasColumnName("int_prop_1");
			this.Property(t => t.Int_Prop_2).HasColumnName("int_prop_2");
			this.Property(t => t.Long_Prop_1).HasColumnName("long_prop_1");
			this.Property(t => t.Long_Prop_2).HasColumnName("long_prop_2");
			this.Property(t => t.Dec_Prop_1).HasColumnName("dec_prop_1");
			this.Property(t => t.Dec_Prop_2).HasColumnName("dec_prop_2");
			this.Property(t => t.Bool_Prop_1).HasColumnName("bool_prop_1");
			this.Property(t => t.Bool_Prop_2).HasColumnName("bool_prop_2");
		}
	}
}
#pragma warning restore 1591
