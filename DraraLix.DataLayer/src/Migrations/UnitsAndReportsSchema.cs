namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UnitsAndReportsSchema : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(UnitsAndReportsSchema));
        
        public override void Up()
        {
            DropForeignKey("public.UnitGroupComputations", "ActionId", "public.ComputationTasks");
            DropIndex("public.UnitGroupComputations", new[] { "ActionId" });
            DropPrimaryKey("public.ComputationTasks");
            CreateTable(
                "public.UnitGroups",
                c => new
                    {
                        SourceId = c.Int(nullable: false),
                        ChannelId = c.Int(nullable: false),
                        Id = c.Int(nullable: false),
                        ActionId = c.String(nullable: false, maxLength: 50),
                        ActionCode = c.String(nullable: false, maxLength: 10),
                        Threshold = c.Double(nullable: false),
                        Enabled = c.Boolean(nullable: false),
                        Parameters = c.String(),
                        Timestamp = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => new { t.SourceId, t.ChannelId, t.Id })
                .ForeignKey("public.ComputationTasks", t => t.ActionId, cascadeDelete: true)
                .ForeignKey("public.DataSourceChannels", t => new { t.SourceId, t.ChannelId }, cascadeDelete: true)
                .ForeignKey("public.DataSources", t => t.SourceId)
                .Index(t => new { t.SourceId, t.ChannelId })
                .Index(t => t.ActionId);
            
            AddColumn("public.DataSourceChannels", "Description", c => c.String(maxLength: 250));
            AlterColumn("public.UnitGroupComputations", "ActionId", c => c.String(nullable: false, maxLength: 50));
            AlterColumn("public.ComputationTasks", "Id", c => c.String(nullable: false, maxLength: 50));
            AddPrimaryKey("public.ComputationTasks", "Id");
            CreateIndex("public.UnitGroupComputations", "ActionId");
            AddForeignKey("public.UnitGroupComputations", "ActionId", "public.ComputationTasks", "Id", cascadeDelete: true);
            CreateStoredProcedure(
                "public.INSERT_REPORTS",
                builder => new
                    {
                        ReportName = builder.String(),
                        Timestamp = builder.DateTime(),
                    },
                body: Properties.Resources.SP_INSERT_REPORTS);
            
            UpUnitsTable(); // raw sql
            UpReportsTable(); // raw sql
        }
        
        public override void Down()
        {
            DownReportsTable();
            DownUnitsTable();
            DropStoredProcedure("public.INSERT_REPORTS");
            DropForeignKey("public.UnitGroupComputations", "ActionId", "public.ComputationTasks");
            DropForeignKey("public.UnitGroups", "SourceId", "public.DataSources");
            DropForeignKey("public.UnitGroups", new[] { "SourceId", "ChannelId" }, "public.DataSourceChannels");
            DropForeignKey("public.UnitGroups", "ActionId", "public.ComputationTasks");
            DropIndex("public.UnitGroups", new[] { "ActionId" });
            DropIndex("public.UnitGroups", new[] { "SourceId", "ChannelId" });
            DropIndex("public.UnitGroupComputations", new[] { "ActionId" });
            DropPrimaryKey("public.ComputationTasks");
            AlterColumn("public.ComputationTasks", "Id", c => c.String(nullable: false, maxLength: 10));
            AlterColumn("public.UnitGroupComputations", "ActionId", c => c.String(nullable: false, maxLength: 10));
            DropColumn("public.DataSourceChannels", "Description");
            DropTable("public.UnitGroups");
            AddPrimaryKey("public.ComputationTasks", "Id");
            CreateIndex("public.UnitGroupComputations", "ActionId");
            AddForeignKey("public.UnitGroupComputations", "ActionId", "public.ComputationTasks", "Id", cascadeDelete: true);
        }

        private void UpUnitsTable()
        {
            string numeric = "numeric";

            if (DBMS.Transactional.DatabaseType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                numeric = "decimal";
            else if (DBMS.Transactional.DatabaseType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                numeric = "number";

            Sql(String.Format(Properties.Resources.CF_IMPORT_UNIT_MEASUREMENTS, numeric));
        }

        private void UpReportsTable()
        {
            string numeric = "numeric";

            if (DBMS.Transactional.DatabaseType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
            {
                numeric = "decimal";
            }
            else if (DBMS.Transactional.DatabaseType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
            {
                numeric = "number";
            }

            Sql(String.Format(Properties.Resources.CF_IMPORT_REPORT_ATTACHMENTS, numeric));
            Sql(String.Format(Properties.Resources.CF_IMPORT_FLAT_REPORTS, numeric));
            Sql(String.Format(Properties.Resources.CF_IMPORT_UNIT_REPORTS, numeric));
        }

        private void DownUnitsTable()
        {
            Sql(Properties.Resources.SP_IMPORT_UNIT_MEASUREMENTS);
            Sql(Properties.Resources.SP_IMPORT_UNIT_GROUPS);
            Sql(Properties.Resources.SP_IMPORT_UNIT_GROUP_COMPUTATIONS);
        }

        private void DownReportsTable()
        {
            Sql(Properties.Resources.SP_IMPORT_REPORT_ATTACHMENTS);
            Sql(Properties.Resources.SP_IMPORT_FLAT_REPORTS);
            Sql(Properties.Resources.SP_IMPORT_UNIT_REPORTS);
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201604251044000_DraraLixObjects"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
