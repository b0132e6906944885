/*
 * Configures how Entity Framework maps the Observation entity to the Observation table. An
 * observation is keyed by FileId, ContainerId, DataSourceId and Id together, and the application
 * supplies those key values. The map caps the lengths of three text columns and sets the column
 * name of each property. It also links every observation to one required MonitorSetting through a
 * four-column foreign key, and deleting that MonitorSetting deletes its observations.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    /// <summary>
    /// Maps the database columns from the Observation table to the properties in the <see cref="Observation"/> class. Required for Entity Framework.
    /// </summary>
    public class PqdifObservationMap : EntityTypeConfiguration<Observation>
    {
        /// <summary>
        /// Creates a new <see cref="PqdifObservationMap"/>.
        /// </summary>
        public PqdifObservationMap()
        {
            // Primary Key - Composite Key ('FileId', 'ContainerId', 'DataSourceId', 'Id')
            HasKey(observation => new
            {
                observation.FileId,
                observation.ContainerId,
                observation.DataSourceId,
                observation.Id
            });

            // Table & Column Mappings
            Property(observation => observation.ContainerId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            // With DatabaseGeneratedOption.None, EF writes the key values held by the entity on
            // insert, so callers must set DataSourceId and Id before saving; the database will not
            // fill them in.
            Property(observation => observation.DataSourceId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(observation => observation.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            // EF checks MaxLength when it validates on save, so a ChannelTriggerIndexString longer
            // than 100 characters is rejected before reaching the database unless validation is
            // turned off.
            Property(observation => observation.ChannelTriggerIndexString).HasMaxLength(100);
            Property(observation => observation.ObservationName).HasMaxLength(100);
            // LastEditor has a tighter limit of 30 characters, unlike the 100 allowed for the two
            // strings above.
            Property(observation => observation.LastEditor).HasMaxLength(30);

            // The entity is stored in the single table named Observation, with no splitting across
            // tables.
            ToTable("Observation");
            Property(observation => observation.FileId).HasColumnName("FileId");
            Property(observation => observation.ContainerId).HasColumnName("ContainerId");
            Property(observation => observation.DataSourceId).HasColumnName("DataSourceId");
            Property(observation => observation.Id).HasColumnName("Id");
            // MonitorSettingsId is the fourth column of the foreign key defined below; with
            // FileId, ContainerId and DataSourceId it must match an existing MonitorSetting, so an
            // observation can only point to a setting from the same file, container and data
            // source.
            Property(observation => observation.MonitorSettingsId).HasColumnName("MonitorSettingsId");
            Property(observation => observation.ChannelTriggerIndexString).HasColumnName("ChannelTriggerIndexString");
            Property(observation => observation.CharacterizationDisturbanceDirection).HasColumnName("CharacterizationDisturbanceDirection");
            Property(observation => observation.CharacterizationDisturbanceDirectionQuality).HasColumnName("CharacterizationDisturbanceDirectionQuality");
            Property(observation => observation.CharacterizationDuration).HasColumnName("CharacterizationDuration");
            Property(observation => observation.Deleted).HasColumnName("Deleted");
            Property(observation => observation.DisturbanceCategory).HasColumnName("DisturbanceCategory");
            // This is the only property whose column name differs from the property name, so
            // renaming the ObservationAggSerial column means changing this line.
            Property(observation => observation.ObservationAggregationSerial).HasColumnName("ObservationAggSerial");
            Property(observation => observation.ObservationName).HasColumnName("ObservationName");
            Property(observation => observation.ObservationSerial).HasColumnName("ObservationSerial");
            Property(observation => observation.TimeCreated).HasColumnName("TimeCreated");
            Property(observation => observation.TimeStart).HasColumnName("TimeStart");
            Property(observation => observation.TimeEnd).HasColumnName("TimeEnd");
            Property(observation => observation.TimeTriggered).HasColumnName("TimeTriggered");
            Property(observation => observation.TriggerMethod).HasColumnName("TriggerMethod");
            Property(observation => observation.VoltageMin).HasColumnName("VoltageMin");
            Property(observation => observation.VoltageMax).HasColumnName("VoltageMax");
            Property(observation => observation.LastEditor).HasColumnName("LastEditor");
            // LastEditDate is mapped only by name here, with no extra settings on the column.
            Property(observation => observation.LastEditDate).HasColumnName("LastEditDate");

            // Navigation Properties
            HasRequired(observation => observation.MonitorSetting)
                .WithMany(monitorSetting => monitorSetting.Observations)
                .HasForeignKey(observation => new
                {
                    observation.FileId,
                    observation.ContainerId,
                    observation.DataSourceId,
                    observation.MonitorSettingsId
                })
                .WillCascadeOnDelete(true);
        }
    }
}
