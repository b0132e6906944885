using DraraLix.DataLayer.Helpers;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    /// <summary>
    /// Database mapping for the <see cref="MonitorSetting"/> class when using a physical PQDIF file as the data source
    /// </summary>
    public class PqdifMonitorSettingMap : EntityTypeConfiguration<MonitorSetting>
    {
        /// <summary>
        /// Deleting a data source also deletes all of its monitor settings, because the required
        /// relationship cascades on delete.
        /// </summary>
        public PqdifMonitorSettingMap()
        {
            // Primary key is a combination of the file, container, data source and setting ids
            HasKey(m => new
            {
                m.FileId,
                m.ContainerId,
                m.DataSourceId,
                m.Id
            });

            // Key values come from the data file, not the database, so the code must set them
            // before saving; a duplicate of all four key parts cannot be stored.
            Property(m => m.ContainerId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(m => m.DataSourceId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(m => m.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // A LastEditor longer than 30 characters fails Entity Framework validation when
            // changes are saved.
            Property(m => m.LastEditor).HasMaxLength(30);

            ToTable("MonitorSettings");

            // Properties
            // Primary Key
            Property(m => m.FileId).HasColumnName("FileId");

            // The obseved container's Id for which this monitor setting applies
            Property(m => m.ContainerId).HasColumnName("ContainerId");

            // The first three key parts also form the foreign key to the data source, so a setting
            // can only belong to a data source with the same file, container and data source ids.
            Property(m => m.DataSourceId).HasColumnName("DataSourceId");
            Property(m => m.Id).HasColumnName("Id");

            // Effective start time for which this monitor setting applies
            Property(m => m.Effective).HasColumnName("Effective");

            // Monitor's standard nominal frequency setting in Hz
            Property(m => m.NominalFrequency).HasColumnName("NominalFrequency");

            // Monitor's standard nominal voltage setting in Volts
            Property(m => m.NominalVoltage).HasColumnName("NominalVoltage");

            // Monitor's standard nominal current setting in Amps
            Property(m => m.NominalCurrent).HasColumnName("NominalCurrent");

            // Settings for monitor's physical connection type
            Property(m => m.SettingPhysicalConnection).HasColumnName("SettingPhysicalConnection");

            // Time the monitor was installed for this setting, paired with TimeRemoved to bound
            // when the setting was in use.
            Property(m => m.TimeInstalled).HasColumnName("TimeInstalled");

            // The date and time that this monitor setting was removed - null implies never
            Property(m => m.TimeRemoved).HasColumnName("TimeRemoved");

            // Whether or not to use calibration for this monitor connection - for example, right and wrong wiring should use separate monitor configuration settings
            Property(m => m.UseCalibration).HasColumnName("UseCalibration");

            // Whether or not to use voltage readings from a transducer as compared to a direct voltage measurement
            Property(m => m.UseTransducer).HasColumnName("UseTransducer");
            // Records who last changed this setting; stored with at most 30 characters.
            Property(m => m.LastEditor).HasColumnName("LastEditor");
            Property(m => m.LastEditDate).HasColumnName("LastEditDate");

            // Relationships
            HasRequired(t => t.DataSource)
                .WithMany(t => t.MonitorSettings)
                .HasForeignKey(d => new
                {
                    d.FileId,
                    d.ContainerId,
                    d.DataSourceId
                })
                .WillCascadeOnDelete(true);
        }
    }
}
