/*
 * Maps SeriesDefinition entities to the SeriesDefinition table in the dlm_pqdif2 schema for Entity
 * Framework: a five-part composite key, column names, string lengths and a required parent channel
 * definition whose deletion cascades to its series. All the configuration runs in the constructor,
 * so it takes effect once an instance is added to the model's configurations.
 */
namespace DraraLix.DataLayer.DataClasses.Mapping
{
	using System;
	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using DraraLix.DataLayer.Helpers;
	
	public class PqdifSeriesDefinitionMap : EntityTypeConfiguration<SeriesDefinition>
	{
		public PqdifSeriesDefinitionMap()
		{
			// The first four key parts are the parent channel definition's key, so Id only has to
			// be unique within one channel definition; Id 1 can appear under two different channel
			// definitions.
			this.HasKey(x => new { x.FileId, x.ContainerId, x.DataSourceId, x.ChannelDefinitionId, x.Id});

			// Properties
			this.Property(t => t.ContainerId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

			// These key parts are supplied by the application and never generated by the database,
			// so every insert must set them.
			this.Property(t => t.DataSourceId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

			this.Property(t => t.ChannelDefinitionId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);


			this.Property(t => t.Id)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

			// Optional Properties
			this.Property(t => t.ValueTypeName)
				.HasMaxLength(100);

			// A LastEditor longer than 30 characters fails validation when changes are saved.
			this.Property(t => t.LastEditor)
				.HasMaxLength(30);



			// Table & Column Mappings
			this.ToTable("SeriesDefinition", "dlm_pqdif2");
			this.Property(t => t.FileId).HasColumnName("FileId");
			// The ID-suffixed columns use uppercase "ID" while FileId keeps its property casing,
			// so the names must match the table exactly.
			this.Property(t => t.ContainerId).HasColumnName("ContainerID");
			this.Property(t => t.DataSourceId).HasColumnName("DataSourceID");
			this.Property(t => t.ChannelDefinitionId).HasColumnName("ChannelDefinitionID");
			this.Property(t => t.Id).HasColumnName("ID");
			this.Property(t => t.HintDefaultDisplay).HasColumnName("HintDefaultDisplay");
			this.Property(t => t.HintGreekPrefix).HasColumnName("HintGreekPrefix");
			this.Property(t => t.HintPreferredUnits).HasColumnName("HintPreferredUnits");
			this.Property(t => t.ProbInterval).HasColumnName("ProbInterval");
			this.Property(t => t.ProbPercentile).HasColumnName("ProbPercentile");
			this.Property(t => t.QuantityCharacteristic).HasColumnName("QuantityCharacteristic");
			this.Property(t => t.QuantityResolution).HasColumnName("QuantityResolution");
			this.Property(t => t.QuantitySignificantDigits).HasColumnName("QuantitySignificantDigits");
			this.Property(t => t.QuantityUnits).HasColumnName("QuantityUnits");
			this.Property(t => t.SeriesNominalQuantity).HasColumnName("SeriesNominalQuantity");
			this.Property(t => t.StorageMethod).HasColumnName("StorageMethod");
			this.Property(t => t.ValueType).HasColumnName("ValueType");
			this.Property(t => t.ValueTypeName).HasColumnName("ValueTypeName");
			this.Property(t => t.LastEditor).HasColumnName("LastEditor");
			this.Property(t => t.LastEditDate).HasColumnName("LastEditDate");

			// Relationships
			this.HasRequired(t => t.ChannelDefinition)
				.WithMany(t => t.SeriesDefinitions)
				.HasForeignKey(t => new { t.FileId, t.ContainerId, t.DataSourceId, t.ChannelDefinitionId })
				.WillCascadeOnDelete(true);

		}
	}
}
