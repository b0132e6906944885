/*
 * Defines an Entity Framework 6 code-first migration that creates three tables, adds and resizes
 * columns on existing tables, and then queues data-update SQL scripts held as strings on
 * SqlUpdateTableHelper. Down reverses the schema changes but issues no SQL, so rows rewritten by
 * those scripts stay as they are. The IMigrationMetadata members give the migrations runner this
 * migration's identifier and the serialized target model, which is read from the resource file
 * embedded with this type.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed class DraraLixObjects_Update2 : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Looks up embedded .resx resources under this class's full type name, so the class and
        /// its resource file must keep matching names. Only the Target getter reads from it.
        /// </summary>
        private readonly System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DraraLixObjects_Update2));
        
        /// <summary>
        /// Each call below only adds an operation to the migration's list, and Entity Framework
        /// runs the operations in the order they were added once Up returns.
        /// </summary>
        public override void Up()
        {
            // The required key is a string of at most five characters. Both mapping tables below
            // declare CostCentreId with the same length so their foreign keys match this key.
            CreateTable(
                "dbo.RateModel",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 5),
                        Name = c.String(maxLength: 250),
                        IconFileName = c.String(maxLength: 250),
                        Code = c.String(maxLength: 25),
                        Descriptions = c.String(maxLength: 250),
                        Company = c.String(maxLength: 250),
                        CurrentRateValue = c.Double(nullable: false),
                        OldRateValue = c.Double(nullable: false),
                        SourceId = c.String(maxLength: 30),
                        LastDateUpdate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // This table is created after RateModel because its foreign key points there. Deleting
            // a RateModel or Source row also deletes the mapping rows that point to it. Because
            // the key is CostCentreId plus SourceId, a second row with the same pair and a
            // different UserId collides.
            CreateTable(
                "dbo.CostCentre_User_Mapper",
                c => new
                    {
                        CostCentreId = c.String(nullable: false, maxLength: 5),
                        UserId = c.Int(nullable: false),
                        SourceId = c.String(maxLength: 30),
                        LastDateUpdate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => new { t.CostCentreId, t.SourceId })
                .ForeignKey("dbo.RateModel", t => t.CostCentreId, cascadeDelete: true)
                .ForeignKey("dbo.Source", t => t.SourceId, cascadeDelete: true)
                .Index(t => t.CostCentreId)
                .Index(t => t.SourceId);
            
            // Adding ChannelId to the key lets one cost centre link to several channels per
            // source. The Channel reference uses the nullable Channel_SourceId and Channel_Id
            // pair, not ChannelId, and has no cascade, so a referenced channel row cannot be
            // deleted while such rows exist.
            CreateTable(
                "dbo.CostCentre_Channel",
                c => new
                    {
                        CostCentreId = c.String(nullable: false, maxLength: 5),
                        ChannelId = c.Int(nullable: false),
                        UserId = c.Int(nullable: false),
                        SourceId = c.String(maxLength: 30),
                        LastDateUpdate = c.DateTime(nullable: false),
                        Channel_SourceId = c.Int(),
                        Channel_Id = c.Int(),
                    })
                .PrimaryKey(t => new { t.CostCentreId, t.SourceId, t.ChannelId })
                .ForeignKey("dbo.RateModel", t => t.CostCentreId, cascadeDelete: true)
                .ForeignKey("dbo.Source", t => t.SourceId, cascadeDelete: true)
                .ForeignKey("dbo.Channel", t => new { t.Channel_SourceId, t.Channel_Id })
                .Index(t => t.CostCentreId)
                .Index(t => t.SourceId)
                .Index(t => new { t.Channel_SourceId, t.Channel_Id });
            
            // History, PromiseValue and UserId are required and no default value is given here, so
            // how existing rows are filled depends on the SQL the provider generates.
            AddColumn("dbo.CostCentre", "History", c => c.Boolean(nullable: false));
            AddColumn("dbo.Provider", "BIC", c => c.String(maxLength: 250));
            AddColumn("dbo.Notice", "PromiseValue", c => c.Int(nullable: false));
            AddColumn("dbo.Notice", "UserId", c => c.Int(nullable: false));
            // These calls give the Project string columns explicit length limits, which Down
            // removes again. An existing value longer than its new limit will not fit, for example
            // a Descriptions value over 25 characters.
            AlterColumn("dbo.Project", "Name", c => c.String(maxLength: 250));
            AlterColumn("dbo.Project", "Descriptions", c => c.String(maxLength: 25));
            AlterColumn("dbo.Project", "Company", c => c.String(maxLength: 250));
            AlterColumn("dbo.Project", "SourceId", c => c.String(maxLength: 250));
            // Makes Notice.LastDateUpdate nullable. Down makes it required again, which cannot
            // succeed while any row holds null.
            AlterColumn("dbo.Notice", "LastDateUpdate", c => c.DateTime());
            // The data scripts are queued after every schema operation above, so they run against
            // the new tables and columns. The unit-data scripts run before the provider BIC
            // update.
            Up_UpdateUnitData();
            Up_UpdateGroupField();
        }
        
        /// <summary>
        /// Undoes Up's schema changes. Columns are dropped or restored before the tables, and the
        /// three new tables are dropped in the reverse of their creation order.
        /// </summary>
        public override void Down()
        {
            // Foreign keys are dropped before the indexes that back them (MySQL refuses to drop
            // an index a key still needs), both before their columns and tables, and the
            // dependent tables go before RateModel, which they reference.
            DropForeignKey("dbo.CostCentre_Channel", new[] { "Channel_SourceId", "Channel_Id" }, "dbo.Channel");
            DropForeignKey("dbo.CostCentre_Channel", "SourceId", "dbo.Source");
            DropForeignKey("dbo.CostCentre_Channel", "CostCentreId", "dbo.RateModel");
            DropForeignKey("dbo.CostCentre_User_Mapper", "SourceId", "dbo.Source");
            DropForeignKey("dbo.CostCentre_User_Mapper", "CostCentreId", "dbo.RateModel");
            DropIndex("dbo.CostCentre_Channel", new[] { "Channel_SourceId", "Channel_Id" });
            DropIndex("dbo.CostCentre_Channel", new[] { "SourceId" });
            DropIndex("dbo.CostCentre_Channel", new[] { "CostCentreId" });
            DropIndex("dbo.CostCentre_User_Mapper", new[] { "SourceId" });
            DropIndex("dbo.CostCentre_User_Mapper", new[] { "CostCentreId" });
            AlterColumn("dbo.Notice", "LastDateUpdate", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Project", "SourceId", c => c.String());
            AlterColumn("dbo.Project", "Company", c => c.String());
            AlterColumn("dbo.Project", "Descriptions", c => c.String());
            AlterColumn("dbo.Project", "Name", c => c.String());
            DropColumn("dbo.Notice", "UserId");
            DropColumn("dbo.Notice", "PromiseValue");
            DropColumn("dbo.Provider", "BIC");
            DropColumn("dbo.CostCentre", "History");
            DropTable("dbo.CostCentre_Channel");
            DropTable("dbo.CostCentre_User_Mapper");
            DropTable("dbo.RateModel");
        }
        
        /// <summary>
        /// Queues sixteen helper scripts, one per Sql call, in the listed order. There is no
        /// branching on database type here, so every provider receives the same statements.
        /// </summary>
        private void Up_UpdateUnitData()
        {
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_Up);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_MasterUniPortal);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_Notice);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_NoticeDetail);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_NoticeHistory);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_Resident);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_ToDoList);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_Channel);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_MasterMapper_Channel_CostCentre);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_Motif);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_MotifStats);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_TransfertStatistics);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_CallArchived);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_CallList);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_CampaignStatistics);
            
            Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateUnitData_CollectorStatistics);
        }
        
        private void Up_UpdateGroupField()
        {
            // Reads the static database type from the context to choose a provider-specific
            // script. MySql gets its own variant, Oracle gets no statement, and MsSql or any other
            // value falls through to the default script.
            switch (DraraLix.DataLayer.EfClasses.DraraLixDbContext.DatabaseType)
            {
                case DraraLix.DataLayer.EfClasses.DatabaseType.MySql:
                    Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateMasterProviderBic_MySql);
                    break;
                case DraraLix.DataLayer.EfClasses.DatabaseType.Oracle:
                    break;
                case DraraLix.DataLayer.EfClasses.DatabaseType.MsSql:
                default:
                    Sql(DraraLix.DataLayer.Helper.SqlUpdateTableHelper.Up_UpdateMasterProviderBic);
                    break;
            }
        }
        
        /// <summary>
        /// The runner sorts migrations by this identifier and records it in its history table, so
        /// it must not change after the migration has been applied.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "202509112124174_DraraLixObjects_Update2"; }
        }
        
        string IMigrationMetadata.Source
        {
            // Returning null means no source model snapshot is supplied.
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            // Returns null if the resources have no Target entry, and throws if the embedded
            // resource set itself cannot be found.
            get { return Resources.GetString("Target"); }
        }
    }
}
