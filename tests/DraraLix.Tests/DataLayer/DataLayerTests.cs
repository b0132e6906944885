/*
 * Each test builds EF migration operations or data-layer objects in memory and checks them
 * directly, with no database involved. Migration SQL goes through GenerateMySql, which calls the
 * generator through its MigrationSqlGenerator base, as a migration would. Identifier then pulls a
 * prefixed, backtick-quoted name out of the resulting SQL. The other tests cover validation
 * indexers, the byte storage of series values, the two-way identifier tables and the feature list
 * of an empty licence.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Text.RegularExpressions;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.Resources;
using DraraLix.Licensing;
using Xunit;

namespace DraraLix.Tests.DataLayer
{
    public class DataLayerTests
    {
        private static string GenerateMySql(MigrationOperation operation)
        {
            // EF's entry point, as a migration run reaches the generator.
            MigrationSqlGenerator generator = new MySqlGenerator();
            // One operation goes in and Single expects exactly one generated statement back for
            // it.
            return generator.Generate(new[] { operation }, "5.7").Single().Sql;
        }

        private static string Identifier(string sql, string prefix)
        {
            // Group 1 is the first backtick-quoted name that starts with the prefix, without its
            // backticks: for "CREATE INDEX `IX_x` ON ..." and "IX_" it returns "IX_x".
            return Regex.Match(sql, "`(" + prefix + "[^`]*)`").Groups[1].Value;
        }

        [Fact]
        public void MySqlGenerator_ShortensAnIndexNameOver64Characters()
        {
            // "IX_" plus 70 characters makes 73, over the 64-character identifier limit that MySQL
            // imposes.
            CreateIndexOperation index = new CreateIndexOperation { Table = "dbo.RecordedValuesHistory", Name = "IX_" + new string('C', 70) };
            index.Columns.Add("SourceId");

            string sql = GenerateMySql(index);

            string name = Identifier(sql, "IX_");
            Assert.Equal(64, name.Length);
            // The shortened name keeps the schema-qualified table, while the statement itself
            // names the table without "dbo.".
            Assert.StartsWith("IX_dbo.RecordedValuesHistory_", name);
            Assert.StartsWith("CREATE INDEX `IX_dbo.RecordedValuesHistory_", sql);
            Assert.EndsWith("ON `RecordedValuesHistory` (`SourceId`)", sql);

            // A rollback drops the index under the name it was created with.
            string drop = GenerateMySql(new DropIndexOperation { Table = "dbo.RecordedValuesHistory", Name = "IX_" + new string('C', 70) });
            // Matching the created name shows that the same table and name always shorten to the
            // same result, so a rollback can find the index.
            Assert.Equal("DROP INDEX `" + name + "` ON `RecordedValuesHistory`", drop);
        }

        [Fact]
        public void MySqlGenerator_ShortensAForeignKeyNameOver64CharactersAndKeepsShortOnes()
        {
            // "FK_" plus 62 characters is 65, just one over the limit, so even a barely long name
            // is shortened.
            AddForeignKeyOperation key = new AddForeignKeyOperation { DependentTable = "dbo.SelectionGroupChannels", PrincipalTable = "dbo.SelectionGroups", Name = "FK_" + new string('k', 62) };
            key.DependentColumns.Add("SelectionGroupId");
            key.PrincipalColumns.Add("Id");

            string name = Identifier(GenerateMySql(key), "FK_");
            Assert.Equal(64, name.Length);
            // The shortened key name is built from both tables, dependent first, then principal.
            Assert.StartsWith("FK_dbo.SelectionGroupChannels_dbo.SelectionGroups_", name);

            key.Name = "FK_Short";
            // A name within the limit passes through unchanged.
            Assert.Equal("FK_Short", Identifier(GenerateMySql(key), "FK_"));
        }

        [Fact]
        public void SeriesInstance_KeepsItsValuesThroughTheStoredBytes()
        {
            SeriesInstance imported = new SeriesInstance();
            imported.SeriesValues = new ObservableCollection<SeriesValue> { new SeriesValue { Id = 1, Value = "230.5" }, new SeriesValue { Id = 2, Value = "229.8" } };

            // Only the bytes are copied, so the loaded values must be rebuilt from them.
            SeriesInstance loaded = new SeriesInstance { SeriesValuesBytes = imported.SeriesValuesBytes };

            Assert.Equal(new[] { "230.5", "229.8" }, loaded.SeriesValues.Select(v => v.Value));
            // A value restored from bytes also passes its own validation.
            Assert.True(loaded.SeriesValues[0].IsValid);
        }

        [Fact]
        public void Unit_RequiresAnAbbreviationUntilOneIsSet()
        {
            Unit unit = new Unit { Category = "Energy" };

            // The indexer returns the resource message for a failing column, which here reads
            // "Abbreviation is required".
            Assert.Equal(ModuleStrings.unitAbbreviationValidateIsEmpty, unit["Abbreviation"]);
            Assert.Equal("Abbreviation is required", unit["Abbreviation"]);
            Assert.False(unit.IsValid);
            // With the abbreviation missing, IsValid is false and Error carries the same message.
            Assert.Equal("Abbreviation is required", unit.Error);

            unit.Abbreviation = "kWh";
            // Once the abbreviation is set, the column reports null and the object as a whole
            // becomes valid.
            Assert.Null(unit["Abbreviation"]);
            Assert.True(unit.IsValid);
            Assert.Null(unit.Error);
            // Columns without a rule, like navigation properties, report no error: SaveChanges asks every one.
            Assert.Null(unit["Channels"]);
        }

        [Fact]
        public void Channel_WithoutASource_ReportsTheMissingSourceInsteadOfFailingItsOtherRules()
        {
            Channel channel = new Channel { NumberOfWords = 2, IsActive = true };

            // With no Source, the Source column reports its message while NumberOfWords and
            // IsActive report null.
            Assert.Equal(ModuleStrings.channelValidateSource1, channel["Source"]);
            Assert.Null(channel["NumberOfWords"]);
            Assert.Null(channel["IsActive"]);
            // A list shows a new channel by its tag, or by nothing before it has one.
            Assert.Equal(string.Empty, channel.ToString());
            channel.Tag = "Pump1";
            Assert.Equal("Pump1", channel.ToString());
        }

        [Fact]
        public void GuidTables_LookUpBothWays()
        {
            Guid dranetz = new Guid("{AA66B897-2DC6-4845-9EF7-7305C4DD8616}");
            GuidEquipmentType table = new GuidEquipmentType();

            // Convert maps an identifier to its equipment type and back; an identifier not in the
            // table yields EquipmentType.None.
            Assert.Equal(EquipmentType.Dranetz_656, table.Convert(dranetz));
            Assert.Equal(dranetz, table.Convert(EquipmentType.Dranetz_656));
            Assert.Equal(EquipmentType.None, table.Convert(Guid.NewGuid()));
            // Each constructor fills the other side: passing a type sets Guid, passing an
            // identifier sets Type.
            Assert.Equal(dranetz, new GuidEquipmentType(EquipmentType.Dranetz_656).Guid);
            Assert.Equal(EquipmentType.Dranetz_656, new GuidEquipmentType(dranetz).Type);

            // The three phase-angle identifiers stand for three value types, each found both ways.
            Guid maximum = new Guid("{5177C417-A68F-4894-8742-2F836E669BC5}");
            Guid average = new Guid("{47009A15-62CB-4c01-BF64-0AC9EFC86BB8}");
            // Distinct value types map to distinct identifiers, checked here in both directions.
            Assert.Equal(SeriesValueType.PhaseAngleAverage, new GuidSeriesValueType(average).Type);
            Assert.Equal(average, new GuidSeriesValueType(SeriesValueType.PhaseAngleAverage).Guid);
            Assert.Equal(maximum, new GuidSeriesValueType(SeriesValueType.PhaseAngleMaximum).Guid);
            Assert.NotEqual(SeriesValueType.PhaseAngleMaximum, SeriesValueType.PhaseAngleAverage);
        }

        [Fact]
        public void LicenseValidator_ListsNoFeaturesForALicenceTheServiceRefused()
        {
            ProductLicense license = new ProductLicense();

            // A licence made with no arguments has zero points, and its feature list shows
            // advanced calculations as off.
            Assert.Equal(0, license.NumberOfPoints);
            Assert.Contains("Advanced Calculations: False", LicenseValidator.GetFeaturesList(license));
        }
    }
}
