/*
 * Defines the first schema migration for the data layer. Up creates ten tables, with foreign keys
 * linking ArchiveFile to aspnet_Users and aspnet_Users to hst.Channel. It then picks
 * provider-specific SQL scripts from the project's resources, using DatabaseHelper to ask which
 * database type is active, to add stored procedures and seed parameter rows. Down removes the two
 * indexes and the two foreign keys, then drops every table, dependents first. The
 * IMigrationMetadata members give EF the migration's identity and its stored model snapshot.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using DraraLix.DataLayer.EfClasses;
    
    public sealed class InitialCreate : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Reads the resource set that belongs to this class, which only holds the "Target" entry.
        /// This is separate from Properties.Resources, which holds the SQL scripts.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreate));
        
        /// <summary>
        /// Tables are declared in dependency order: ArchiveFile comes before aspnet_Users, and
        /// aspnet_Users comes before hst.Channel, so every foreign key points at a table that
        /// already exists. The SQL steps queued at the end run after all the tables.
        /// </summary>
        public override void Up()
        {
            // Holds key/value settings keyed by Parameter, so each parameter name of up to 50
            // characters can appear only once.
            CreateTable(
                "StatConfig",
                c => new
                    {
                        Parameter = c.String(nullable: false, maxLength: 50),
                        Value = c.String(maxLength: 250),
                        Description = c.String(maxLength: 250),
                        ModifiedBy = c.String(maxLength: 30),
                        ModifiedOn = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Parameter);
            
            // The key is a caller-supplied string of at most 5 characters, not an identity column.
            // That is why aspnet_Users.Group_Id has the same length.
            CreateTable(
                "ArchiveFile",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 5),
                        Name = c.String(maxLength: 250),
                        Enabled = c.Boolean(nullable: false),
                        ModifiedBy = c.String(maxLength: 30),
                        ModifiedOn = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "aspnet_Roles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CreatedOn = c.DateTime(nullable: false),
                        Name = c.String(maxLength: 250),
                        Description = c.String(maxLength: 250),
                        Path = c.String(nullable: false, maxLength: 250),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each row must belong to an ArchiveFile through Group_Id, which is non-nullable. With
            // cascade delete on, deleting an ArchiveFile row also deletes its rows here, and then
            // their hst.Channel rows.
            CreateTable(
                "aspnet_Users",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SourceType = c.Int(nullable: false),
                        Name = c.String(nullable: false, maxLength: 50),
                        Description = c.String(maxLength: 250),
                        Address = c.String(maxLength: 250),
                        Location = c.String(maxLength: 250),
                        Settings = c.String(maxLength: 250),
                        PollInterval = c.Int(nullable: false),
                        Port = c.Int(nullable: false),
                        Timeout = c.Int(nullable: false),
                        RetryCount = c.Int(nullable: false),
                        Priority = c.Int(nullable: false),
                        Enabled = c.Boolean(nullable: false),
                        ModifiedBy = c.String(maxLength: 30),
                        ModifiedOn = c.DateTime(nullable: false),
                        Group_Id = c.String(nullable: false, maxLength: 5),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("ArchiveFile", t => t.Group_Id, cascadeDelete: true)
                .Index(t => t.Group_Id);
            
            // The key is (SourceId, Id), so Id is only unique within one source. For example,
            // source 3 channel 1 and source 4 channel 1 can both exist. Multiplier is nullable and
            // keeps two fractional digits out of 18 total.
            CreateTable(
                "hst.Channel",
                c => new
                    {
                        SourceId = c.Int(nullable: false),
                        Id = c.Int(nullable: false),
                        Name = c.String(nullable: false, maxLength: 50),
                        Description = c.String(maxLength: 250),
                        Unit = c.String(nullable: false, maxLength: 50),
                        Address = c.String(maxLength: 250),
                        Multiplier = c.Decimal(precision: 18, scale: 2),
                        Enabled = c.Boolean(nullable: false),
                        ModifiedBy = c.String(maxLength: 30),
                        ModifiedOn = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => new { t.SourceId, t.Id })
                .ForeignKey("aspnet_Users", t => t.SourceId, cascadeDelete: true)
                .Index(t => t.SourceId);
            
            CreateTable(
                "hst.Node",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 250),
                        CreatedOn = c.DateTime(nullable: false),
                        Status = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // The key (Timestamp, SourceId, ChannelId) allows one row per channel per instant. A
            // second insert for the same channel and timestamp breaks the key. No foreign key to
            // hst.Channel is declared here.
            CreateTable(
                "hst.LogEvent",
                c => new
                    {
                        Timestamp = c.DateTime(nullable: false),
                        SourceId = c.Int(nullable: false),
                        ChannelId = c.Int(nullable: false),
                        Value = c.String(nullable: false, maxLength: 50),
                        Quality = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => new { t.Timestamp, t.SourceId, t.ChannelId });
            
            // Uses the same column layout and composite key as hst.LogEvent, so the same
            // one-row-per-channel-per-timestamp rule applies.
            CreateTable(
                "hst.Waveform",
                c => new
                    {
                        Timestamp = c.DateTime(nullable: false),
                        SourceId = c.Int(nullable: false),
                        ChannelId = c.Int(nullable: false),
                        Value = c.String(nullable: false, maxLength: 50),
                        Quality = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => new { t.Timestamp, t.SourceId, t.ChannelId });
            
            // Id is a GUID without identity, so inserts must supply it. CompletedOn is the only
            // nullable date.
            CreateTable(
                "waveform.Vector",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        StartTime = c.DateTime(nullable: false),
                        Status = c.Int(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CompletedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Log",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Timestamp = c.DateTime(nullable: false),
                        Source = c.String(nullable: false, maxLength: 250),
                        Message = c.String(maxLength: 250),
                        Details = c.String(maxLength: 250),
                        Exception = c.String(maxLength: 250),
                        AcknowledgedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            // These helpers only queue more operations on this migration. Seeding comes last so
            // the rows go into tables created above.
            CreateViews();
            CreateStoredProcedures();
            CreateFunctions();
            InsertData();
        }

        /// <summary>
        /// The indexes and foreign keys go before the tables that carry them. Tables are then
        /// dropped in reverse order of creation, so aspnet_Users and hst.Channel are gone before
        /// ArchiveFile, which they reference.
        /// </summary>
        public override void Down()
        {
            DropIndex("hst.Channel", new[] { "SourceId" });
            DropIndex("aspnet_Users", new[] { "Group_Id" });
            DropForeignKey("hst.Channel", "SourceId", "aspnet_Users");
            DropForeignKey("aspnet_Users", "Group_Id", "ArchiveFile");
            DropTable("dbo.Log");
            DropTable("waveform.Vector");
            DropTable("hst.Waveform");
            DropTable("hst.LogEvent");
            DropTable("hst.Node");
            DropTable("hst.Channel");
            DropTable("aspnet_Users");
            DropTable("aspnet_Roles");
            DropTable("ArchiveFile");
            DropTable("StatConfig");
        }

        private void CreateViews()
        {
        }

        /// <summary>
        /// The script depends on the provider. MySQL runs script 1 directly and leaves script 2 for
        /// the shared call at the end. Any type other than MySQL or Oracle is treated as SQL Server
        /// and gets script 3.
        /// </summary>
        private void CreateStoredProcedures()
        {
            string sql = null;
            // GetDatabaseType is called again for each branch test, not cached, so at most two
            // calls happen here.
            if (DatabaseHelper.GetDatabaseType() == DatabaseType.MySql)
            {
                Sql(Properties.Resources.InitialCreate__CreateStoredProcedures__1);
                sql = Properties.Resources.InitialCreate__CreateStoredProcedures__2;
            }
            else if (DatabaseHelper.GetDatabaseType() == DatabaseType.Oracle)
            {
                sql = "";
            }
            else
            {
                sql = Properties.Resources.InitialCreate__CreateStoredProcedures__3;
            }
            // This single call runs whichever script the branches above chose.
            Sql(sql);
        }

        private void CreateFunctions()
        {
        }

        private void InsertData()
        {
            InsertParameters();
        }

        /// <summary>
        /// Queues fourteen insert scripts in numbered order for MySQL, or for SQL Server when the
        /// type is anything other than MySQL or Oracle. Oracle returns without queuing any. The
        /// scripts run in the order of the Sql calls.
        /// </summary>
        private void InsertParameters()
        {
            if (DatabaseHelper.GetDatabaseType() == DatabaseType.MySql)
            {
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__1);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__2);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__3);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__4);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__5);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__6);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__7);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__8);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__9);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__10);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__11);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__12);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__13);
                Sql(Properties.Resources.InitialCreate__InsertParameters__MySql__14);
                // The early return keeps the SQL Server scripts from also running on MySQL.
                return;
            }
            if (DatabaseHelper.GetDatabaseType() == DatabaseType.Oracle)
            {
                return;
            }
            // Reaching this point means the type was neither MySQL nor Oracle, so the SQL Server
            // dialect is assumed.
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__1);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__2);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__3);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__4);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__5);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__6);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__7);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__8);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__9);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__10);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__11);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__12);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__13);
            Sql(Properties.Resources.InitialCreate__InsertParameters__SqlServer__14);
        }

        /// <summary>
        /// EF stores this string in its migrations history to decide whether the migration has
        /// already been applied. Changing it would make a database that already has it look
        /// unmigrated.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "202306291504244_InitialCreate"; }
        }
        
        /// <summary>
        /// Returns no source model for this migration.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            // Returns the model snapshot stored under "Target" in this class's own resource set,
            // read through the Resources field.
            get { return Resources.GetString("Target"); }
        }
    }
}
