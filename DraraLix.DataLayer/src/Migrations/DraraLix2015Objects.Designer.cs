using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace DraraLix.DataLayer.Migrations {
    public sealed partial class DraraLix2015Objects : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLix2015Objects));
        private static System.Func<ColumnBuilder, ColumnModel> columnFactory;
    }
}
