namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using Support;

    public sealed partial class DraraLix2015Objects : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Resource keys of the unit insert statements, run in array order. Each text is a format
        /// string whose only argument is the table name.
        /// </summary>
        private static readonly int[] UnitInsertStatements =
        {
            147853, 148329, 148789, 149243, 149691, 150147, 150599, 151051, 151515, 151979,
            152433, 152897, 153369, 153825, 154283, 154743, 155199, 155663, 156129, 156609,
            157067, 157521, 158007, 158471, 158933, 159433, 159893, 160355, 160811, 161275,
            161741, 162215, 162681, 163145, 163627, 164087, 164545, 165001, 165457, 165909,
            166381, 166843, 167285, 167739, 168209, 168677, 169221, 169755, 170285, 170823,
            171359, 171915, 172449, 172991, 173525, 174065, 174605, 175137, 175699, 176235,
            176793, 177351, 177885, 178431, 178985, 179541, 180073, 180603, 181155, 181687,
            182241, 182779, 183315, 183851, 184395, 184935, 185471, 186007, 186541, 187079,
            187623, 188161, 188695, 189235, 189789, 190327,
        };

        /// <summary>
        /// A new array is built on each call, so no index or key operation shares an array with
        /// another.
        /// </summary>
        private static string[] CompositeKeyColumns()
        {
            return new[]
            {
                ManifestResourceLoader.GetString2(147651),
                ManifestResourceLoader.GetString2(147700),
                ManifestResourceLoader.GetString2(147753),
            };
        }

        public override void Up()
        {
            Up_InsertUnitData();
            Up_UpdateChannelInterval();
        }

        public override void Down()
        {
            Sql(ManifestResourceLoader.GetString2(147448));
            Sql(ManifestResourceLoader.GetString2(147525));
            Sql(ManifestResourceLoader.GetString2(147598));
            // Indexes go first, then foreign keys, then columns, then tables. A database refuses
            // to drop a column or table that an index or key still uses.
            DropIndex(ManifestResourceLoader.GetString2(146443), CompositeKeyColumns());
            DropIndex(ManifestResourceLoader.GetString2(146392), CompositeKeyColumns());
            DropIndex(ManifestResourceLoader.GetString2(146208), CompositeKeyColumns());
            DropIndex(ManifestResourceLoader.GetString2(146075), CompositeKeyColumns());
            DropIndex(ManifestResourceLoader.GetString2(145947), new[]
            {
                ManifestResourceLoader.GetString2(10661),
            });
            DropIndex(ManifestResourceLoader.GetString2(145515), new[]
            {
                ManifestResourceLoader.GetString2(105),
            });
            DropIndex(ManifestResourceLoader.GetString2(145928), new[]
            {
                ManifestResourceLoader.GetString2(368),
            });
            DropIndex(ManifestResourceLoader.GetString2(133660), new[]
            {
                ManifestResourceLoader.GetString2(105),
            });
            DropIndex(ManifestResourceLoader.GetString2(133614), new[]
            {
                ManifestResourceLoader.GetString2(1610),
            });
            // Keys are dropped before any table drop below, since a table that a key still
            // references cannot be dropped.
            DropForeignKey(ManifestResourceLoader.GetString2(146443), CompositeKeyColumns(), ManifestResourceLoader.GetString2(146122));
            DropForeignKey(ManifestResourceLoader.GetString2(146392), CompositeKeyColumns(), ManifestResourceLoader.GetString2(146122));
            DropForeignKey(ManifestResourceLoader.GetString2(146208), CompositeKeyColumns(), ManifestResourceLoader.GetString2(146122));
            DropForeignKey(ManifestResourceLoader.GetString2(146075), CompositeKeyColumns(), ManifestResourceLoader.GetString2(146122));
            DropForeignKey(ManifestResourceLoader.GetString2(145947), ManifestResourceLoader.GetString2(10661), ManifestResourceLoader.GetString2(145947));
            DropForeignKey(ManifestResourceLoader.GetString2(145515), ManifestResourceLoader.GetString2(105), ManifestResourceLoader.GetString2(145897));
            DropForeignKey(ManifestResourceLoader.GetString2(145928), ManifestResourceLoader.GetString2(368), ManifestResourceLoader.GetString2(133660));
            DropForeignKey(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(105), ManifestResourceLoader.GetString2(145897));
            DropForeignKey(ManifestResourceLoader.GetString2(133614), ManifestResourceLoader.GetString2(1610), ManifestResourceLoader.GetString2(133614));

            // The column builder is kept in the field after first use, so a later Down on the same
            // instance reuses it.
            if (columnFactory == null)
            {
                columnFactory = BuildRequiredColumnLength50Six;
            }
            AlterColumn(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(6144), columnFactory);

            DropColumn(ManifestResourceLoader.GetString2(145515), ManifestResourceLoader.GetString2(105));
            DropColumn(ManifestResourceLoader.GetString2(133778), ManifestResourceLoader.GetString2(6153));
            DropColumn(ManifestResourceLoader.GetString2(133741), ManifestResourceLoader.GetString2(6153));
            foreach (int column in new[] { 1426, 1405, 1384, 1345, 1324, 1287, 1260, 1233, 1216, 239, 1199, 1186, 1175, 1142 })
            {
                DropColumn(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(column));
            }
            foreach (int column in new[] { 9657, 9638, 9584, 105, 9573, 9562 })
            {
                DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(column));
            }
            DropColumn(ManifestResourceLoader.GetString2(133635), ManifestResourceLoader.GetString2(1739));
            DropColumn(ManifestResourceLoader.GetString2(133635), ManifestResourceLoader.GetString2(1710));
            foreach (int column in new[] { 870, 853, 838, 829, 814, 799, 1610 })
            {
                DropColumn(ManifestResourceLoader.GetString2(133614), ManifestResourceLoader.GetString2(column));
            }

            // Tables are dropped only after every key naming them is gone. A table added here
            // needs its keys dropped above first.
            foreach (int table in new[] { 146122, 146443, 146392, 146341, 146282, 146251, 146208, 146159, 146075, 146036, 145989, 145966, 145947, 145928, 145897 })
            {
                DropTable(ManifestResourceLoader.GetString2(table));
            }

            RenameColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9483), ManifestResourceLoader.GetString2(133883));
        }
        private void Up_InsertUnitData() 
        {
            // Any database type other than MySql and Oracle keeps this default name.
            string TableName = ManifestResourceLoader.GetString2(147808);
            if (Common.GetDBType() == DataLayer.EfClasses.DatabaseType.MySql)
                TableName = ManifestResourceLoader.GetString2(147827);
            else if (Common.GetDBType() == DataLayer.EfClasses.DatabaseType.Oracle)
                TableName = ManifestResourceLoader.GetString2(147838);

            // string.Format throws FormatException if a statement has an unmatched brace or an
            // index above {0}. Literal braces in the text must be doubled.
            foreach (int statement in UnitInsertStatements)
                Sql(string.Format(ManifestResourceLoader.GetString2(statement), TableName));
        }
        private void Up_UpdateChannelInterval() 
        {
            // MySql runs its own statement and stops, Oracle runs nothing, and every other type
            // runs the default statement.
            if (Common.GetDBType() == DataLayer.EfClasses.DatabaseType.MySql)
            {
                Sql(ManifestResourceLoader.GetString2(190889));
                return;
            }
            
            if (Common.GetDBType() == DataLayer.EfClasses.DatabaseType.Oracle)
                return;

            Sql(ManifestResourceLoader.GetString2(191073));
        }
        string IMigrationMetadata.Id
        {
            get
            {
                // Entity Framework matches this Id against its migrations history, so changing it
                // makes an applied migration look unapplied.
                return ManifestResourceLoader.GetString2(191253);
            }
        }
        string IMigrationMetadata.Source
        {
            get
            {
                // A null Source means no source model is stored for this migration.
                return null;
            }
        }
        string IMigrationMetadata.Target
        {
            get
            {
                // Target is the stored model snapshot that Entity Framework compares with the
                // current model.
                return Resources.GetString(ManifestResourceLoader.GetString2(143141));
            }
        }
    }
}
