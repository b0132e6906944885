/*
 * Builds Entity Framework migration column models for this partial DbMigration class. Six static
 * methods each take a ColumnBuilder and pass a fixed, ordered list of ColumnModel values to a
 * matching Support factory, returning a tuple of that arity. The remaining helpers each return one
 * standalone column. The methods keep no state and share only the builder they receive, so call
 * order does not matter. Every tuple starts with a non-null Guid and a non-null Long and ends with
 * a length-30 String and a non-null DateTime, so the shapes differ only in the positions between
 * those four.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class DraraLixObjects_Version_PM20_1 : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Returns sixteen columns passed by position, so each column's slot in the tuple is set by
        /// its argument order. Adding or removing an argument shifts every later slot, and the
        /// generic arity of the return type and the factory call must change with it. Arguments
        /// that omit nullable leave IsNullable unset, so those columns accept nulls.
        /// </summary>
        private static ColumnTupleF<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> CreateWideTableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // Worked positions: 1 Guid, 2–3 Long, 5 Int and 6 DateTime are required. Of the eight
            // strings (positions 4, 8–12, 14, 15), only position 9 sets nullable: false. The Ints
            // at 7 and 13 stay nullable, unlike the one at 5.
            return Support.ColumnTupleFFactory.Create(
                c.Guid(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.String(maxLength: 100),
                c.Int(nullable: false),
                c.DateTime(nullable: false),
                c.Int(),
                c.String(maxLength: 100),
                c.String(nullable: false, maxLength: 100),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.Int(),
                c.String(maxLength: 100),
                c.String(maxLength: 30),
                c.DateTime(nullable: false));
        }
        
        /// <summary>
        /// The widest shape, with thirty-five columns. The return type repeats ColumnModel once per
        /// argument below, so its type list and the argument list must stay the same length.
        /// </summary>
        private static ColumnTupleG<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> CreateLargeTableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // Only positions 1, 2, 14 and 35 are required. The DateTime at 20 and the Longs at 10
            // and 30 are nullable. String lengths vary by slot: 1024 at 8 and 22; 250 at 16, 17
            // and 31–33; 25 at 24–26 and 28; 30 at 34; 100 elsewhere.
            return Support.ColumnTupleGFactory.Create(
                c.Guid(nullable: false),
                c.Long(nullable: false),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.String(maxLength: 1024),
                c.Int(),
                c.Long(),
                c.Int(),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.DateTime(nullable: false),
                c.String(maxLength: 100),
                c.String(maxLength: 250),
                c.String(maxLength: 250),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.DateTime(),
                c.String(maxLength: 100),
                c.String(maxLength: 1024),
                c.String(maxLength: 100),
                c.String(maxLength: 25),
                c.String(maxLength: 25),
                c.String(maxLength: 25),
                c.String(maxLength: 100),
                c.String(maxLength: 25),
                c.String(maxLength: 100),
                c.Long(),
                c.String(maxLength: 250),
                c.String(maxLength: 250),
                c.String(maxLength: 250),
                c.String(maxLength: 30),
                c.DateTime(nullable: false));
        }
        
        /// <summary>
        /// Ten columns, of which only the leading Guid and Long and the final DateTime are
        /// required.
        /// </summary>
        private static ColumnTupleH<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> CreateMediumTableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // The Binary at position 5 gets no maxLength, so its size is left to the provider's
            // default for binary columns. The DateTimes at 3, 7 and 8 are nullable, unlike the
            // closing one at 10.
            return Support.ColumnTupleHFactory.Create(
                c.Guid(nullable: false),
                c.Long(nullable: false),
                c.DateTime(),
                c.String(maxLength: 250),
                c.Binary(),
                c.String(maxLength: 1024),
                c.DateTime(),
                c.DateTime(),
                c.String(maxLength: 30),
                c.DateTime(nullable: false));
        }
        
        /// <summary>
        /// Nine columns, the smallest tuple shape here.
        /// </summary>
        private static ColumnTupleI<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> CreateSmallTableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // Positions 2 through 4 are three required Longs. The two length-100 strings at 5 and
            // 6 and the Int at 7 are nullable, so only the first four and the last column reject
            // nulls.
            return Support.ColumnTupleIFactory.Create(
                c.Guid(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.String(maxLength: 100),
                c.String(maxLength: 100),
                c.Int(),
                c.String(maxLength: 30),
                c.DateTime(nullable: false));
        }
        
        /// <summary>
        /// Eighteen columns; the type name spells out its arity instead of using a letter like the
        /// other tuple shapes.
        /// </summary>
        private static ColumnTupleEighteen<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> CreateAuditTableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // Positions 2–8 are seven required Longs. Doubles differ by slot: 9 is nullable, while
            // 10 and 13 are required. The Int at 12 is required. The Longs at 14 and 15 and the
            // Binary at 16 are nullable, and the Binary has no maxLength, like the one in the
            // ten-column shape.
            return Support.ColumnTupleEighteenFactory.Create(
                c.Guid(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Double(),
                c.Double(nullable: false),
                c.String(maxLength: 100),
                c.Int(nullable: false),
                c.Double(nullable: false),
                c.Long(),
                c.Long(),
                c.Binary(),
                c.String(maxLength: 30),
                c.DateTime(nullable: false));
        }
        
        /// <summary>
        /// Twenty columns, mostly numeric, with a single length-100 string before the shared
        /// length-30 string and DateTime tail.
        /// </summary>
        private static ColumnTupleK<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> CreateLookupTableColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // Positions 2–5 are required Longs. Ints at 6–8 are nullable, while those at 11, 14,
            // 16 and 17 are required. Every Double (9, 10, 12, 15) and the Long at 13 stay
            // nullable.
            return Support.ColumnTupleKFactory.Create(
                c.Guid(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Int(),
                c.Int(),
                c.Int(),
                c.Double(),
                c.Double(),
                c.Int(nullable: false),
                c.Double(),
                c.Long(),
                c.Int(nullable: false),
                c.Double(),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.String(maxLength: 100),
                c.String(maxLength: 30),
                c.DateTime(nullable: false));
        }
        
        /// <summary>
        /// Returns one nullable string column of length 250, the same definition ShortTextColumnF
        /// returns. Either can be used where a single column rather than a tuple is needed.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel ShortTextColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 250);
        }
        
        /// <summary>
        /// Returns a required Boolean column with no defaultValue or defaultValueSql, so the model
        /// carries no default. FlagColumnC and FlagColumnD return the same definition.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel FlagColumnB(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.Boolean(nullable: false);
        }
        
        private static System.Data.Entity.Migrations.Model.ColumnModel FlagColumnC(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.Boolean(nullable: false);
        }
        
        private static System.Data.Entity.Migrations.Model.ColumnModel FlagColumnD(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.Boolean(nullable: false);
        }
        
        /// <summary>
        /// Returns a required Int column. IntegerColumnH and IntegerColumnI produce the same
        /// definition, and like FlagColumnB they set no default value.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel IntegerColumnE(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }
        
        /// <summary>
        /// Same definition as ShortTextColumn: a nullable string of length 250.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel ShortTextColumnF(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 250);
        }
        
        /// <summary>
        /// Returns a nullable string of length 1024, the same limit the thirty-five-column shape
        /// uses at positions 8 and 22 and the ten-column shape at 6.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel LongTextColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 1024);
        }
        
        /// <summary>
        /// Same required Int definition as IntegerColumnE.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel IntegerColumnH(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }
        
        private static System.Data.Entity.Migrations.Model.ColumnModel IntegerColumnI(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }
        
        /// <summary>
        /// Same nullable length-1024 string as LongTextColumn.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel LongTextColumnJ(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 1024);
        }
        
        /// <summary>
        /// Returns a nullable string of length 50. No tuple method above uses that length, so this
        /// helper and its L through Q variants are the only source of length-50 columns here.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
        
        /// <summary>
        /// Same nullable length-50 string as CodeColumn.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumnL(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
        
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumnM(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
        
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumnN(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
        
        /// <summary>
        /// Same nullable length-50 string as CodeColumn; changing the length here does not change
        /// the other code helpers, since each builds its column separately.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumnO(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
        
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumnP(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
        
        /// <summary>
        /// Last of the seven helpers that return a nullable length-50 string.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CodeColumnQ(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }
    }
}
