/*
 * Creates the tables for baseline periods, exclusion calendars, holidays, power-system resource
 * lists and several settings by sending raw CREATE TABLE statements, then links locations to
 * resource lists with two foreign keys. Up first asks the data layer which database type the
 * connection uses and picks a suffix that every statement ends with. The statements run in the
 * order written, so a table that a later key points at is created before that key. Id, Source and
 * Target give Entity Framework the metadata it uses to order this migration and to know the model
 * after it.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed class DraraLixObjects_Version1B_5 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        /// <summary>
        /// Lookups use this type's full name as the base name and search its own assembly, so
        /// renaming the class or namespace stops Target from being found.
        /// </summary>
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_5));

        public DraraLixObjects_Version1B_5()
        {
        }

        public override void Up()
        {
            // Declared outside the try so the catch can log whatever suffix had been chosen when
            // the failure happened.
            string tableAttributes = null;

            try
            {
                // Set before the database type is read, so if that lookup throws, the logged
                // suffix is empty rather than null.
                tableAttributes = "";

                // Each comparison calls the connection helper again. For MySql the Holidays
                // statement ends with "PRIMARY KEY (`ID`))  ENGINE=InnoDB DEFAULT CHARSET=utf8;".
                if (DraraLix.DataLayer.DataAccess.AdoDataConnection.CurrentPersistsConnectionDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                {
                    tableAttributes = " ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                }
                else if (DraraLix.DataLayer.DataAccess.AdoDataConnection.CurrentPersistsConnectionDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                {
                    // For Oracle the same statement ends with "PRIMARY KEY (`ID`)) ;".
                    tableAttributes = ";";
                }
		        else
                {
                    tableAttributes = "";
                }

                // IF NOT EXISTS skips a table that is already there without checking or changing
                // its columns, so re-running Up leaves existing tables as they were. No statement
                // declares a foreign key; links between tables come only from AddForeignKey calls.
                this.Sql("CREATE TABLE IF NOT EXISTS `BaselinePeriodDurations` (`ID` int NOT NULL, `StartTime` datetime NOT NULL, `EndTime` datetime NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                // Events tables key on the parent ID alone, so each parent holds at most one event
                // row and a second insert for the same parent fails on the primary key.
                this.Sql("CREATE TABLE IF NOT EXISTS `BaselinePeriodDurationEvents` (`BaselinePeriodDurationID` int NOT NULL, `Year` int NOT NULL, `Month` int NOT NULL, `Day` int NOT NULL, `Priority` int NOT NULL, PRIMARY KEY (`BaselinePeriodDurationID`)) " + tableAttributes);
                // Keyed on parent plus time, so one duration can hold many recenter times but
                // never the same time twice.
                this.Sql("CREATE TABLE IF NOT EXISTS `BaselinePeriodDurationPlannedRecenters` (`BaselinePeriodDurationID` int NOT NULL, `RecenterDateTime` datetime NOT NULL, PRIMARY KEY (`BaselinePeriodDurationID`, `RecenterDateTime`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `BaselinePeriodDurationPowerSystemResourceLists` (`BaselinePeriodDurationID` int NOT NULL, `PowerSystemResourceListID` int NOT NULL, PRIMARY KEY (`BaselinePeriodDurationID`, `PowerSystemResourceListID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `GeneralExclusionCalendars` (`ID` int NOT NULL, `StartTime` datetime NOT NULL, `EndTime` datetime NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `GeneralExclusionCalendarEvents` (`GeneralExclusionCalendarID` int NOT NULL, `Year` int NOT NULL, `Month` int NOT NULL, `Day` int NOT NULL, `Priority` int NOT NULL, PRIMARY KEY (`GeneralExclusionCalendarID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `GeneralExclusionCalendarPlannedRecenters` (`GeneralExclusionCalendarID` int NOT NULL, `RecenterDateTime` datetime NOT NULL, PRIMARY KEY (`GeneralExclusionCalendarID`, `RecenterDateTime`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `GeneralExclusionCalendarPowerSystemResourceLists` (`GeneralExclusionCalendarID` int NOT NULL, `PowerSystemResourceListID` int NOT NULL, PRIMARY KEY (`GeneralExclusionCalendarID`, `PowerSystemResourceListID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `Holidays` (`ID` int NOT NULL, `StartDateTime` datetime NOT NULL, `EndDateTime` datetime NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `HolidayLists` (`Sunday` bool not null, `Monday` bool not null, `Tuesday` bool not null, `Wednesday` bool not null, `Thursday` bool not null, `Friday` bool not null, `Saturday` bool not null, `ID` int NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                // The composite key lets a holiday belong to many lists but to each list only
                // once.
                this.Sql("CREATE TABLE IF NOT EXISTS `HolidayListHolidays` (`HolidayListID` int NOT NULL, `HolidayID` int NOT NULL, PRIMARY KEY (`HolidayListID`, `HolidayID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `LocationPowerSystemResourceLists` (`LocationID` int NOT NULL, `PowerSystemResourceListID` int NOT NULL, PRIMARY KEY (`LocationID`, `PowerSystemResourceListID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `LocationRecenteringExclusionCalendars` (`LocationID` int NOT NULL, `GeneralExclusionCalendarID` int NOT NULL, PRIMARY KEY (`LocationID`, `GeneralExclusionCalendarID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `MeasurementExclusionCalendars` (`ID` int NOT NULL, `StartTime` datetime NOT NULL, `EndTime` datetime NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `MeasurementExclusionCalendarEvents` (`MeasurementExclusionCalendarID` int NOT NULL, `Year` int NOT NULL, `Month` int NOT NULL, `Day` int NOT NULL, `Priority` int NOT NULL, PRIMARY KEY (`MeasurementExclusionCalendarID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `MeasurementRecenteringExclusionCalendars` (`LocationID` int NOT NULL, `MeasurementExclusionCalendarID` int NOT NULL, PRIMARY KEY (`LocationID`, `MeasurementExclusionCalendarID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `MeterPowerSystemResourceLists` (`MeterID` int NOT NULL, `PowerSystemResourceListID` int NOT NULL, PRIMARY KEY (`MeterID`, `PowerSystemResourceListID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `MeterRecenteringExclusionCalendars` (`MeterID` int NOT NULL, `MeasurementExclusionCalendarID` int NOT NULL, PRIMARY KEY (`MeterID`, `MeasurementExclusionCalendarID`)) " + tableAttributes);
                // The key includes the time value itself, so one monitor object can hold several
                // durations as long as no two are equal.
                this.Sql("CREATE TABLE IF NOT EXISTS `MonitorObjectRecentRecenteredDurations` (`MonitorObjectID` int NOT NULL, `RecentRecenteredDuration` time NOT NULL, PRIMARY KEY (`MonitorObjectID`, `RecentRecenteredDuration`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `PowerSystemResourceGroupPowerSystemResourceLists` (`PowerSystemResourceGroupID` int NOT NULL, `PowerSystemResourceListID` int NOT NULL, PRIMARY KEY (`PowerSystemResourceGroupID`, `PowerSystemResourceListID`)) " + tableAttributes);
                // Must stay before the foreign keys at the end of Up, one of which points at this
                // table's ID.
                this.Sql("CREATE TABLE IF NOT EXISTS `PowerSystemResourceLists` (`ID` int NOT NULL, `Name` varchar(50) NOT NULL, `ConservationVoltagePowerSystemResourceGroupID` int NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                this.Sql("CREATE TABLE IF NOT EXISTS `RecenterSequenceOptions` (`CurveFit` int NOT NULL, `RecenterSpecification` int NOT NULL, `AdjacentRecentering` tinyint NOT NULL, `AdjacentRecenteringRadius` int NOT NULL, `DetermineRecenterSizes` tinyint NOT NULL, `DataFlattness` int NOT NULL, `FlatSubsectionLength` int NOT NULL, `FlatSubSectionExtrapolationMargin` int NOT NULL, `ID` int NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                // Description is the only column here that may be null.
                this.Sql("CREATE TABLE IF NOT EXISTS `RecenterSupportBaselineCalendars` (`ID` int NOT NULL, `BeginDate` datetime NOT NULL, `EndDate` datetime NOT NULL, `TimeWindow` datetime NOT NULL, `SamplingRate` int NOT NULL, `Description` varchar(50), `MinimumPotential` double NOT NULL, `MaximumPotential` double NOT NULL, `TotalTime` time NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                // Update5 later makes this ID a foreign key to Locations, so each row's ID must
                // match a location.
                this.Sql("CREATE TABLE IF NOT EXISTS `RecenterValidationBaselineCalendars` (`ID` int NOT NULL, `StartDate` datetime NOT NULL, `StopDate` datetime NOT NULL, `Description` varchar(50), PRIMARY KEY (`ID`)) " + tableAttributes);
                // This column list names ID once, as its first column.
                this.Sql("CREATE TABLE IF NOT EXISTS `SystemConfigurations` (`ID` int NOT NULL, `IncludeNondemandDataInBaselinePeriods` tinyint NOT NULL, `IncludeNondemandDataInPeakDurations` tinyint NOT NULL, `IncludeNondemandDataInPeaks` tinyint NOT NULL, `MeterPowerSystemResourceListID` int NOT NULL, `BaselinePeriodDurationID` int NOT NULL, `GeneralExclusionCalendarID` int NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);
                // WeekOfYear is fixed at seven characters, and the three SpecificPoints columns
                // are the only ones here that may be null.
                this.Sql("CREATE TABLE IF NOT EXISTS `WorkAdjustmentFactors` (`ID` int NOT NULL, `WeekOfYear` char(7) NOT NULL, `MultiplierLow` double NOT NULL, `MultiplierHigh` double NOT NULL, `PowerFactorLow` double NOT NULL, `PowerFactorHigh` double NOT NULL, `LVRConsLength` int NOT NULL, `LVR_SpecificPointsLength` int NOT NULL, `MVR_SpecificPointsLength` int NOT NULL, `HVR_SpecificPointsLength` int NOT NULL, `LVR_VoltageStart` double NOT NULL, `LVR_VoltageEnd` double NOT NULL, `LVR_VoltageStep` double NOT NULL, `LVR_SpecificPoints` char(255), `MVR_SpecificPoints` char(255), `HVR_SpecificPoints` char(255), `LVRMinimumRecenterSize` double NOT NULL, `MVRMinimumRecenterSize` double NOT NULL, `HVRMinimumRecenterSize` double NOT NULL, PRIMARY KEY (`ID`)) " + tableAttributes);

                // These keys run after every CREATE above; Locations is not created here, so it
                // must already exist. With cascade delete, removing location 3 also removes every
                // LocationPowerSystemResourceLists row with LocationID 3.
                this.AddForeignKey("LocationPowerSystemResourceLists", "LocationID", "Locations", "ID", cascadeDelete: true);
                this.AddForeignKey("LocationPowerSystemResourceLists", "PowerSystemResourceListID", "PowerSystemResourceLists", "ID", cascadeDelete: true);
            }
            catch (System.Exception ex)
            {
                // Logs the exception with the migration and the chosen suffix, then rethrows with
                // throw; so the migrator still sees the original failure and stack trace.
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this, tableAttributes);

                throw;
            }
        }

        public override void Down()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                throw;
            }
        }

        /// <summary>
        /// Entity Framework sorts migrations by this Id and records it as applied once Up succeeds,
        /// so its leading digits decide when this migration runs.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get
            {
                try
                {
                    return "201504010012175_DraraLixObjects_Version1B_5";
                }
                catch (System.Exception ex)
                {
                    DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                    throw;
                }
            }
        }

        /// <summary>
        /// Null means this migration carries no source model of its own.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get
            {
                try
                {
                    return null;
                }
                catch (System.Exception ex)
                {
                    DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                    throw;
                }
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get
            {
                try
                {
                    // Entity Framework takes this resource as the model after this migration; a
                    // missing resource set throws here, which is logged and rethrown.
                    return Resources.GetString("Target");
                }
                catch (System.Exception ex)
                {
                    DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                    throw;
                }
            }
        }
    }
}
