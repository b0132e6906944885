/*
 * Entity Framework 6 code-first migration whose Down undoes a schema change by queuing operations.
 * It renames one column, drops twelve foreign keys and then their matching indexes, and rebuilds
 * one table's primary key around an altered Guid column. It then drops a run of columns and eleven
 * tables. The IMigrationMetadata members give the migrator this migration's Id and its Target
 * model snapshot. Five static helpers build fixed-order column sets from a ColumnBuilder. Every
 * member wraps its body in the same log-and-rethrow guard around ExceptionLogger.Log.
 */
namespace DraraLix.DataLayer.Migrations
{
    using Support;
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    public sealed partial class DraraLixObjects_Version_PM20_1 : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// The pieces of this migration hold no Up_* steps to run: only the column sets and Down.
        /// </summary>
        public override void Up()
        {
        }

        /// <summary>
        /// DbMigration only records each operation here; the migrator turns the recorded list into
        /// SQL afterwards, in this same order. That order follows the dependencies: foreign keys,
        /// then their indexes, then the primary-key rebuild and column drops, then tables. Any
        /// reordering must keep constraints dropped before the tables and columns they hold on to.
        /// </summary>
        public override void Down()
        {
            // This guard only sees failures while the operation list is being built, such as a
            // throwing GetString2 call. SQL errors are raised later, when the migrator runs the
            // list. The bare throw rethrows the original exception with its stack trace.
            try
            {
                // RenameColumn on table GetString2(133660) comes before the column drops further
                // down, which also target that table.
                this.RenameColumn(table: ManifestResourceLoader.GetString2(133660), name: ManifestResourceLoader.GetString2(9515), newName: ManifestResourceLoader.GetString2(143444));
                // This overload takes a dependent table, its column list and a principal table. EF
                // builds the constraint name from these by convention, so the strings must match
                // the ones used when the key was created.
                this.DropForeignKey(ManifestResourceLoader.GetString2(1039890), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933) }, ManifestResourceLoader.GetString2(1039945));
                // One chain of keys shrinks by one column at each hop. GetString2(1040291) uses
                // five columns to reach 1040340, which uses four to reach 1039890. Next come three
                // columns to 1039945, two to 1040178 and one to 1040217.
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040291), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2254), ManifestResourceLoader.GetString2(5864) }, ManifestResourceLoader.GetString2(1040340));
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040340), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2254) }, ManifestResourceLoader.GetString2(1039890));
                // GetString2(1040291) is dependent in two keys, here and two lines up. The keys
                // differ only in their last two columns, (2227, 5829) against (2254, 5864), so
                // each needs its own drop.
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040291), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2227), ManifestResourceLoader.GetString2(5829) }, ManifestResourceLoader.GetString2(1039986));
                // GetString2(1039986) also carries two foreign keys: this one on column
                // GetString2(2227) to 1040037, and one further down on GetString2(2254) to
                // 1039890.
                this.DropForeignKey(ManifestResourceLoader.GetString2(1039986), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2227) }, ManifestResourceLoader.GetString2(1040037));
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040037), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2727) }, ManifestResourceLoader.GetString2(1040080));
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040080), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933) }, ManifestResourceLoader.GetString2(1039945));
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040246), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933) }, ManifestResourceLoader.GetString2(1039945));
                // This two-column key and the single-column one below close the chain that started
                // at GetString2(1040291). They are dropped along with the rest before any table
                // goes.
                this.DropForeignKey(ManifestResourceLoader.GetString2(1039945), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910) }, ManifestResourceLoader.GetString2(1040178));
                // This is the single-column overload of DropForeignKey. It takes the dependent
                // column as a plain string instead of an array.
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040178), ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1040217));
                this.DropForeignKey(ManifestResourceLoader.GetString2(1040129), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2727) }, ManifestResourceLoader.GetString2(1040080));
                this.DropForeignKey(ManifestResourceLoader.GetString2(1039986), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2254) }, ManifestResourceLoader.GetString2(1039890));
                // Each DropIndex names the same table and column list as one of the twelve foreign
                // keys above. Examples are this one and the key on GetString2(1040340), or the two
                // indexes on 1039986. EF derives the index name from those columns, so a list that
                // differs in order or content names a different index.
                this.DropIndex(ManifestResourceLoader.GetString2(1040340), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2254) });
                this.DropIndex(ManifestResourceLoader.GetString2(1040291), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2254), ManifestResourceLoader.GetString2(5864) });
                this.DropIndex(ManifestResourceLoader.GetString2(1040291), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2227), ManifestResourceLoader.GetString2(5829) });
                this.DropIndex(ManifestResourceLoader.GetString2(1040246), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933) });
                // A single-element array still uses the array overload. Here it matches the
                // one-column key dropped from GetString2(1040178).
                this.DropIndex(ManifestResourceLoader.GetString2(1040178), new [] { ManifestResourceLoader.GetString2(1897) });
                this.DropIndex(ManifestResourceLoader.GetString2(1039945), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910) });
                this.DropIndex(ManifestResourceLoader.GetString2(1040129), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2727) });
                this.DropIndex(ManifestResourceLoader.GetString2(1040080), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933) });
                this.DropIndex(ManifestResourceLoader.GetString2(1040037), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2727) });
                // These two calls match the two foreign keys on GetString2(1039986), with columns
                // GetString2(2227) and GetString2(2254) respectively.
                this.DropIndex(ManifestResourceLoader.GetString2(1039986), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2227) });
                this.DropIndex(ManifestResourceLoader.GetString2(1039986), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933), ManifestResourceLoader.GetString2(2254) });
                this.DropIndex(ManifestResourceLoader.GetString2(1039890), new [] { ManifestResourceLoader.GetString2(1897), ManifestResourceLoader.GetString2(1910), ManifestResourceLoader.GetString2(1933) });
                // DropPrimaryKey with only a table uses EF's default key name. The key is removed
                // so that the AlterColumn below does not have to change a column the key still
                // holds. The final AddPrimaryKey rebuilds it under the same default name.
                this.DropPrimaryKey(ManifestResourceLoader.GetString2(145928));
                // AlterColumn receives a lambda that builds the new column definition. Here column
                // GetString2(1) of table GetString2(145928) becomes a non-null Guid marked as
                // store-generated.
                this.AlterColumn(ManifestResourceLoader.GetString2(145928), ManifestResourceLoader.GetString2(1), c =>
                    {
                        try
                        {
                            // For a Guid column, identity: true asks the provider to generate
                            // values in the database, not to use an integer identity seed.
                            return c.Guid(nullable: false, identity: true);
                        }
                        catch (Exception ex)
                        {
                            // The context passed to the logger is the ColumnBuilder, not the
                            // migration, because the lambda is static in shape and only has c in
                            // scope.
                            ExceptionLogger.Log(ex, c);
                            throw;
                        }
                    });
                // The next 29 calls each drop one column from GetString2(133660), the table
                // renamed at the start. No constraints from the earlier drops are listed on these
                // columns.
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10589));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10562));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10537));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10514));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10485));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10456));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10427));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10380));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10335));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10290));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10251));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10212));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10167));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10126));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10087));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10048));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(10015));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9982));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9943));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9871));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9846));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9904));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9827));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9800));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9771));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9752));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9715));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9678));
                this.DropColumn(ManifestResourceLoader.GetString2(133660), ManifestResourceLoader.GetString2(9498));
                // By this point the foreign keys among these eleven tables have been dropped, so
                // their order here is not held back by those keys.
                this.DropTable(ManifestResourceLoader.GetString2(1040340));
                this.DropTable(ManifestResourceLoader.GetString2(1040291));
                this.DropTable(ManifestResourceLoader.GetString2(1040246));
                this.DropTable(ManifestResourceLoader.GetString2(1040217));
                this.DropTable(ManifestResourceLoader.GetString2(1040178));
                this.DropTable(ManifestResourceLoader.GetString2(1039945));
                this.DropTable(ManifestResourceLoader.GetString2(1040129));
                this.DropTable(ManifestResourceLoader.GetString2(1040080));
                this.DropTable(ManifestResourceLoader.GetString2(1040037));
                this.DropTable(ManifestResourceLoader.GetString2(1039986));
                this.DropTable(ManifestResourceLoader.GetString2(1039890));
                // The rebuilt key is composite. It joins GetString2(368) with GetString2(1), the
                // column just altered, in that order, and the column order sets the key's column
                // order.
                this.AddPrimaryKey(ManifestResourceLoader.GetString2(145928), new[] { ManifestResourceLoader.GetString2(368), ManifestResourceLoader.GetString2(1) });
            }
            catch (Exception e)
            {
                // Passing this gives the logger the migration instance as context before the same
                // exception is rethrown to the migrator.
                ExceptionLogger.Log(e, this);
                throw;
            }
        }
        
        /// <summary>
        /// The migrator reads Id to place this migration in sequence and to record it in the
        /// migrations history table. It must stay stable once applied.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get
             {
                try
                {
                    // The Id string comes from GetString2(1040393). Changing what that call
                    // returns would make an applied migration look new.
                    return ManifestResourceLoader.GetString2(1040393);
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Source is the model snapshot before this migration; this implementation supplies none.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get
             {
                try
                {
                    // Returning null leaves the migrator without a source snapshot from this
                    // property.
                    return null;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Target is the model snapshot after this migration. EF compares it with the current model
        /// when checking for pending changes.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get
             {
                try
                {
                    // The snapshot is read from this.Resources using the key returned by
                    // GetString2(143141). A missing resource makes GetString return null instead
                    // of throwing.
                    return this.Resources.GetString(ManifestResourceLoader.GetString2(143141));
                }
                catch (Exception f)
                {
                    ExceptionLogger.Log(f, this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds one fixed column set of 15 ColumnModel values. Like all five builders, it starts
        /// with a non-null Guid and ends with a 30-character string and a non-null DateTime.
        /// </summary>
        private static ColumnSetSmall<
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>
            CreateEntityColumns(ColumnBuilder c)
        {
            try
            {
                // Arguments are positional, so each one fills the type slot at its index.
                // Reordering them swaps column definitions without any compile error, since every
                // slot is ColumnModel. Calls without nullable: false, such as c.Long() here, leave
                // the column nullable by the builder's default.
                return new ColumnSetSmall<
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                        c.Guid(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.String(nullable: false, maxLength: 100),
                        c.String(maxLength: 100),
                        c.String(maxLength: 100),
                        c.Int(nullable: false),
                        c.Long(),
                        c.Long(),
                        c.Int(nullable: false),
                        c.String(maxLength: 100),
                        c.Int(nullable: false),
                        c.String(maxLength: 30),
                        c.DateTime(nullable: false));
            }
            catch (Exception e)
            {
                // Logs with the ColumnBuilder as context and rethrows; the same guard closes each
                // of the other builders.
                ExceptionLogger.Log(e, c);
                throw;
            }
        }

        /// <summary>
        /// Builds an 18-column set: a non-null Guid and five non-null longs, then mostly nullable
        /// doubles, longs, strings and an int.
        /// </summary>
        private static ColumnSetMedium<
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel>
            CreateDetailColumns(ColumnBuilder c)
        {
            try
            {
                // Only the DateTime at the end and the first eight numeric slots, except the
                // Double at position seven, are non-null. A missing nullable: false on a slot
                // makes that column accept nulls.
                return new ColumnSetMedium<
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel>(
                        c.Guid(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Double(),
                        c.Long(nullable: false),
                        c.String(maxLength: 100),
                        c.Double(),
                        c.Double(),
                        c.Long(),
                        c.String(maxLength: 100),
                        c.Int(),
                        c.String(maxLength: 100),
                        c.Long(),
                        c.String(maxLength: 30),
                        c.DateTime(nullable: false));
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e, c);
                throw;
            }
        }

        /// <summary>
        /// Builds a 23-column set. It is the only builder with a non-null Boolean together with
        /// three non-null DateTime values in the middle, followed by one nullable DateTime.
        /// </summary>
        private static ColumnSetLarge<
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel>
            CreateAuditColumns(ColumnBuilder c)
        {
            try
            {
                // Positions 15 to 17 are required DateTime columns and position 18 is an optional
                // one. Positions 20 and 21 are required doubles, while position 9 is an optional
                // double.
                return new ColumnSetLarge<
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel>(
                        c.Guid(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.String(maxLength: 100),
                        c.Long(),
                        c.Long(),
                        c.Double(),
                        c.Boolean(nullable: false),
                        c.Int(nullable: false),
                        c.Long(),
                        c.String(maxLength: 100),
                        c.Long(),
                        c.DateTime(nullable: false),
                        c.DateTime(nullable: false),
                        c.DateTime(nullable: false),
                        c.DateTime(),
                        c.Int(nullable: false),
                        c.Double(nullable: false),
                        c.Double(nullable: false),
                        c.String(maxLength: 30),
                        c.DateTime(nullable: false));
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e, c);
                throw;
            }
        }

        /// <summary>
        /// Builds a 15-column set, the same count as CreateEntityColumns but with a different type
        /// layout. It holds three non-null longs, then DateTime, double and Boolean columns.
        /// </summary>
        private static ColumnSetWide<
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>
            CreateLookupColumns(ColumnBuilder c)
        {
            try
            {
                // Two of the DateTime slots, the fifth and tenth, are required and the eleventh is
                // optional. Both Boolean slots are required.
                return new ColumnSetWide<
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                        c.Guid(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.DateTime(nullable: false),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.Int(),
                        c.DateTime(nullable: false),
                        c.DateTime(),
                        c.Boolean(nullable: false),
                        c.Boolean(nullable: false),
                        c.String(maxLength: 30),
                        c.DateTime(nullable: false));
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e, c);
                throw;
            }
        }

        /// <summary>
        /// Builds the largest set, 28 columns. After the Guid and four non-null longs, most slots
        /// are nullable doubles, including a run of eight in positions 13 to 20.
        /// </summary>
        private static ColumnSetWidest<
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
            ColumnModel, ColumnModel, ColumnModel>
            CreateSummaryColumns(ColumnBuilder c)
        {
            try
            {
                // The single nullable Boolean in seventh place differs from the required Booleans
                // in the other builders. Position 12 is the only non-null long after the first
                // five slots.
                return new ColumnSetWidest<
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                    ColumnModel, ColumnModel, ColumnModel>(
                        c.Guid(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.Long(nullable: false),
                        c.String(maxLength: 100),
                        c.Boolean(),
                        c.Double(),
                        c.Double(),
                        c.String(maxLength: 100),
                        c.Double(),
                        c.Long(nullable: false),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.Double(),
                        c.String(maxLength: 100),
                        c.Int(),
                        c.String(maxLength: 100),
                        c.Double(),
                        c.Double(),
                        c.Int(),
                        c.String(maxLength: 30),
                        c.DateTime(nullable: false));
            }
            catch (Exception e)
            {
                // The builder is logged as context and the exception rethrown unchanged, so
                // callers see the original failure.
                ExceptionLogger.Log(e, c);
                throw;
            }
        }
    }
}
