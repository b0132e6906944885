/*
 * Maps SelectionGroup to the SelectionGroup table with Entity Framework. Id is the key, text
 * properties get length limits, and each property gets a column name with the SelectionGroup
 * prefix. Type is left out of the model, so only TypeValue is stored.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class SelectionGroupMap : EntityTypeConfiguration<SelectionGroup>
    {
        public SelectionGroupMap()
        {
            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(t => t.Id)
                .IsRequired()
                .HasMaxLength(5);

            this.Property(t => t.Description)
                .HasMaxLength(250);

            this.Property(t => t.Address)
                .HasMaxLength(250);

            this.Property(t => t.Zipcode)
                .HasMaxLength(25);

            this.Property(t => t.City)
                .HasMaxLength(250);

            this.Property(t => t.Country)
                .HasMaxLength(250);

            this.Property(t => t.LastEditor)
                .HasMaxLength(30);

            // Table & Column Mappings
            this.ToTable("SelectionGroup");
            // The key property Id is stored in the SelectionGroupId column, so raw SQL against the
            // table must use that column name.
            this.Property(t => t.Id).HasColumnName("SelectionGroupId");
            this.Property(t => t.Description).HasColumnName("SelectionGroupFullDescription");
            this.Property(t => t.Address).HasColumnName("SelectionGroupAddress");
            this.Property(t => t.Zipcode).HasColumnName("SelectionGroupZipcode");
            this.Property(t => t.City).HasColumnName("SelectionGroupCity");
            this.Property(t => t.Country).HasColumnName("SelectionGroupCountry");
            // Latitude and Longtitude get no length or required settings, so they keep Entity
            // Framework's defaults for their types.
            this.Property(t => t.Latitude).HasColumnName("SelectionGroupLatitude");
            this.Property(t => t.Longtitude).HasColumnName("SelectionGroupLongtitude");
            this.Property(t => t.LastEditor).HasColumnName("SelectionGroupLastEditor");
            this.Property(t => t.LastEditDate).HasColumnName("SelectionGroupLastEditDate");
            this.Property(t => t.TypeValue).HasColumnName("SelectionGroupType");

            // Ignore
            this.Ignore(t => t.Type);
        }
    }
}
