/*
 * Adds new columns to SourceDevice and to two command tables, creates composite lookup indexes on
 * SourceDevice in each supported provider's syntax, and moves values between SourceDevice columns.
 * Up adds the columns before running the data updates, because those UPDATE statements need
 * ApplicationIPPort to exist. Down removes the indexes before it removes the columns. Every step
 * logs any exception with this migration as context and rethrows it, so the migrator still sees
 * the failure.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    public sealed class DraraLixObjects_Update3 : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Tied to this type, so it reads the embedded resources that hold the model snapshot
        /// returned by Target.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Update3));

        public DraraLixObjects_Update3()
        {
        }

        /// <summary>
        /// EF6 records each AddColumn and Sql call as an operation and executes them later in call
        /// order. The catch therefore sees failures while the list is built, such as reading
        /// DataContext.DatabaseType, not SQL errors raised at execution.
        /// </summary>
        public override void Up()
        {
            try
            {
                AddColumn("dbo.SourceDevice", "ApplicationIPPort", c => c.Int());
                AddColumn("dbo.DraraLixCommand", "SendDate", c => c.String(maxLength: 50));
                AddColumn("dbo.DraraLixCommand", "RecieveDate", c => c.String(maxLength: 50));
                AddColumn("dbo.TwigComCommand", "SendDate", c => c.String(maxLength: 50));
                AddColumn("dbo.TwigComCommand", "RecieveDate", c => c.String(maxLength: 50));

                // Only MsSql, MySql and Oracle get these indexes; any other DatabaseType skips
                // them without error.
                if (DataContext.DatabaseType == DatabaseType.MsSql)
                {
                    Sql("CREATE INDEX [IDX_SourceDevice_IPAddress_Port] ON [dbo].[SourceDevice] ([IPAddress], [Port])"); //microsoft sql server
                    Sql("CREATE INDEX [IDX_SourceDevice_IPAddress_Port_MonitorType] ON [dbo].[SourceDevice] ([IPAddress], [Port], [MonitorType])"); //microsoft sql server
                }
                else if (DataContext.DatabaseType == DatabaseType.MySql)
                {
                    Sql("CREATE INDEX IDX_SourceDevice_IPAddress_Port ON SourceDevice (IPAddress, Port)"); //MySQL
                    Sql("CREATE INDEX IDX_SourceDevice_IPAddress_Port_MonitorType ON SourceDevice (IPAddress, Port, MonitorType)"); //MySQL
                }
                else if (DataContext.DatabaseType == DatabaseType.Oracle)
                {
                    Sql("CREATE INDEX IDX_SourceDevice_IPAddress_Port ON SourceDevice (IPAddress, Port)"); //Oracle
                    Sql("CREATE INDEX IDX_SourceDevice_IPAddress_Port_MonitorType ON SourceDevice (IPAddress, Port, MonitorType)"); //Oracle
                }

                // Queued after the AddColumn calls, so ApplicationIPPort exists when these updates
                // execute.
                MoveDeviceAddressToNewField();
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        public override void Down()
        {
            try
            {
                // Runs before any index or column is dropped, with this migration passed in.
                SQLiteDrop.ModifyTables(this);
                if (DataContext.DatabaseType == DatabaseType.MsSql)
                {
                    Sql("DROP INDEX [IDX_SourceDevice_IPAddress_Port] ON [dbo].[SourceDevice]"); //microsoft sql server
                    Sql("DROP INDEX [IDX_SourceDevice_IPAddress_Port_MonitorType] ON [dbo].[SourceDevice]"); //microsoft sql server
                }
                else if (DataContext.DatabaseType == DatabaseType.MySql)
                {
                    Sql("DROP INDEX IDX_SourceDevice_IPAddress_Port ON SourceDevice"); //MySQL
                    Sql("DROP INDEX IDX_SourceDevice_IPAddress_Port_MonitorType ON SourceDevice"); //MySQL
                }
                else if (DataContext.DatabaseType == DatabaseType.Oracle)
                {
                    // Oracle's DROP INDEX takes no table name, because the index name alone
                    // identifies it in the schema.
                    Sql("DROP INDEX IDX_SourceDevice_IPAddress_Port"); //Oracle
                    Sql("DROP INDEX IDX_SourceDevice_IPAddress_Port_MonitorType"); //Oracle
                }
                // Columns are dropped in the reverse of the order in which Up adds them.
                DropColumn("dbo.TwigComCommand", "RecieveDate");
                DropColumn("dbo.TwigComCommand", "SendDate");
                DropColumn("dbo.DraraLixCommand", "RecieveDate");
                DropColumn("dbo.DraraLixCommand", "SendDate");
                DropColumn("dbo.SourceDevice", "ApplicationIPPort");
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        /// <summary>
        /// The two UPDATEs must stay in this order, because the first saves Port before the second
        /// overwrites it. A row with IPAddress a and Port p ends with ApplicationIPPort p and Port
        /// a. Swapped, both columns would receive a.
        /// </summary>
        private void MoveDeviceAddressToNewField()
        {
            try
            {
                Sql("UPDATE SourceDevice SET ApplicationIPPort = Port");
                Sql("UPDATE SourceDevice SET Port = IPAddress");
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Stores in IPAddress the text before the first '-' in ApplicationIPPort, so "abc-12"
        /// yields "abc". MySQL's SUBSTRING_INDEX returns the whole value when there is no '-'.
        /// Under CHARINDEX a missing '-' gives a length of -1, which SQL Server rejects. Oracle
        /// rows are left unchanged.
        /// </summary>
        private void MoveDeviceAddressToOldField()
        {
            try
            { 
                if (DataContext.DatabaseType == DatabaseType.MySql)
                {
                    Sql("UPDATE SourceDevice SET IPAddress = SUBSTRING_INDEX(ApplicationIPPort, '-',1)");
                }
                else if (DataContext.DatabaseType != DatabaseType.Oracle)
                {
                    Sql("UPDATE SourceDevice SET IPAddress = SUBSTRING(ApplicationIPPort, 1, CHARINDEX('-', ApplicationIPPort)-1)");
                }
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        /// <summary>
        /// EF orders migrations and records them in its history table by this Id, so the numeric
        /// prefix fixes when this migration runs.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get
            {
                return "202411040853316_DraraLixObjects_Update3";
            }
        }

        string IMigrationMetadata.Source
        {
            get
            {
                return null;
            }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                // Returns the compressed model snapshot that EF compares against the current
                // model; the resource must exist under this key.
                return Resources.GetString("EntityFrameworkTarget");
            }
        }
    }
}
