/*
 * Supplies column definitions for an Entity Framework migration as static factory methods, each
 * taking the migration's ColumnBuilder and returning either a single ColumnModel or a fixed-size
 * group of them. No method reads or writes shared state, so they can be called in any order and as
 * often as needed. In the grouped builders the only thing that tells one column from another is
 * its position in the constructor call, so reordering arguments changes which model lands in which
 * slot. Several single-column builders have identical bodies under different names.
 */
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Model;

namespace DraraLix.DataLayer.Migrations
{
    public sealed partial class DraraLix2015Objects
    {
        /// <summary>
        /// Returns thirteen models in order: three required strings capped at 100, 150 and 150
        /// characters, two optional 250-character strings, four required booleans, an unsized
        /// binary column, and three optional strings whose caps (100, 150, 150) repeat the first
        /// three.
        /// </summary>
        private static ColumnSet13<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildThirteenColumns(ColumnBuilder c)
        {
            return new ColumnSet13<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 150),
                c.String(nullable: false, maxLength: 150),
                c.String(maxLength: 250),
                c.String(maxLength: 250),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.Binary(),
                c.String(maxLength: 100),
                c.String(maxLength: 150),
                c.String(maxLength: 150));
        }

        /// <summary>
        /// Both strings are required; the second is capped at 40 characters, whereas the second
        /// slot of BuildTwoStringColumns allows 150, so the two builders are not interchangeable.
        /// </summary>
        private static ColumnPair<ColumnModel, ColumnModel> BuildPairColumns(ColumnBuilder c)
        {
            return new ColumnPair<ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 40));
        }

        private static ColumnDuo<ColumnModel, ColumnModel> BuildTwoStringColumns(ColumnBuilder c)
        {
            return new ColumnDuo<ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 150));
        }

        /// <summary>
        /// Pairs two required strings (100 and 200 characters) with two required 64-bit integer
        /// columns, giving four models in that fixed order.
        /// </summary>
        private static ColumnQuad<ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildQuadColumns(ColumnBuilder c)
        {
            return new ColumnQuad<ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 200),
                c.Long(nullable: false),
                c.Long(nullable: false));
        }

        /// <summary>
        /// Follows the same outer shape as BuildThirteenColumns: three required strings first and
        /// three optional strings (100, 150, 150) last, with a required int, a required long and a
        /// required int in between.
        /// </summary>
        private static ColumnNonet<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildNineColumns(ColumnBuilder c)
        {
            return new ColumnNonet<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 150),
                c.String(nullable: false, maxLength: 150),
                c.Int(nullable: false),
                c.Long(nullable: false),
                c.Int(nullable: false),
                c.String(maxLength: 100),
                c.String(maxLength: 150),
                c.String(maxLength: 150));
        }

        /// <summary>
        /// Both decimal columns use precision 18 and scale 2, so at most 16 digits sit before the
        /// point and 2 after; the largest storable magnitude is 9999999999999999.99. The three
        /// 512-character strings are optional, while the ints, longs, decimals and booleans are all
        /// required.
        /// </summary>
        private static ColumnSeventeen<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildSeventeenColumns(ColumnBuilder c)
        {
            return new ColumnSeventeen<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 150),
                c.String(nullable: false, maxLength: 150),
                c.String(maxLength: 512),
                c.String(maxLength: 512),
                c.String(maxLength: 512),
                c.Int(nullable: false),
                c.Int(nullable: false),
                c.Long(nullable: false),
                c.Long(nullable: false),
                c.Decimal(nullable: false, precision: 18, scale: 2),
                c.Decimal(nullable: false, precision: 18, scale: 2),
                c.Boolean(nullable: false),
                c.Boolean(nullable: false),
                c.String(maxLength: 100),
                c.String(maxLength: 150),
                c.String(maxLength: 150));
        }

        /// <summary>
        /// Unlike the other grouped builders, most numeric columns here leave nullable unset; the
        /// long in the twelfth slot is the only numeric column passed nullable: false. The 16- and
        /// 8-character strings are the shortest caps in this group.
        /// </summary>
        private static ColumnSixteen<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildSixteenColumns(ColumnBuilder c)
        {
            return new ColumnSixteen<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                c.String(nullable: false, maxLength: 100),
                c.String(nullable: false, maxLength: 150),
                c.String(nullable: false, maxLength: 150),
                c.String(maxLength: 150),
                c.String(maxLength: 150),
                c.String(maxLength: 250),
                c.Long(),
                c.Long(),
                c.Int(),
                c.String(maxLength: 16),
                c.String(maxLength: 8),
                c.Long(nullable: false),
                c.Long(),
                c.String(maxLength: 200),
                c.Int(),
                c.Binary());
        }

        /// <summary>
        /// Caps the string at 5 characters; longer values will not fit the column.
        /// </summary>
        private static ColumnModel BuildColumnLength5(ColumnBuilder c)
        {
            return c.String(maxLength: 5);
        }

        /// <summary>
        /// With no maxLength the provider chooses its unbounded string type, which on SQL Server is
        /// nvarchar(max).
        /// </summary>
        private static ColumnModel BuildUnsizedColumn(ColumnBuilder c)
        {
            return c.String();
        }

        /// <summary>
        /// Same definition as BuildUnsizedColumn; each call builds its own model.
        /// </summary>
        private static ColumnModel BuildUnsizedColumnTwo(ColumnBuilder c)
        {
            return c.String();
        }

        private static ColumnModel BuildUnsizedColumnThree(ColumnBuilder c)
        {
            return c.String();
        }

        private static ColumnModel BuildUnsizedColumnFour(ColumnBuilder c)
        {
            return c.String();
        }

        /// <summary>
        /// A required double-precision floating-point column.
        /// </summary>
        private static ColumnModel BuildDoubleColumn(ColumnBuilder c)
        {
            return c.Double(nullable: false);
        }

        private static ColumnModel BuildDoubleColumnTwo(ColumnBuilder c)
        {
            return c.Double(nullable: false);
        }

        /// <summary>
        /// Another unsized optional string with the same definition as BuildUnsizedColumn.
        /// </summary>
        private static ColumnModel BuildUnsizedColumnFive(ColumnBuilder c)
        {
            return c.String();
        }

        /// <summary>
        /// Passes nullable: false, so every row must supply a date and time.
        /// </summary>
        private static ColumnModel BuildDateTimeColumn(ColumnBuilder c)
        {
            return c.DateTime(nullable: false);
        }

        /// <summary>
        /// Optional string of up to 50 characters; BuildColumnLength50Two has the same definition.
        /// </summary>
        private static ColumnModel BuildColumnLength50(ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }

        private static ColumnModel BuildColumnLength50Two(ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }

        /// <summary>
        /// Leaves nullable unset, unlike BuildRequiredGuidColumn, which passes nullable: false.
        /// </summary>
        private static ColumnModel BuildGuidColumn(ColumnBuilder c)
        {
            return c.Guid();
        }

        private static ColumnModel BuildIntColumn(ColumnBuilder c)
        {
            return c.Int();
        }

        /// <summary>
        /// Binary column with neither a length cap nor a nullable setting; BuildComplexColumnTwo
        /// has the same definition.
        /// </summary>
        private static ColumnModel BuildComplexColumn(ColumnBuilder c)
        {
            return c.Binary();
        }

        private static ColumnModel BuildComplexColumnTwo(ColumnBuilder c)
        {
            return c.Binary();
        }

        /// <summary>
        /// This and the numbered BuildRequiredIntColumn variants all produce the same required int
        /// definition.
        /// </summary>
        private static ColumnModel BuildRequiredIntColumn(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        /// <summary>
        /// Passes nullable: false with a 50-character cap, making it the required counterpart of
        /// BuildColumnLength50.
        /// </summary>
        private static ColumnModel BuildRequiredColumnLength50(ColumnBuilder c)
        {
            return c.String(nullable: false, maxLength: 50);
        }

        /// <summary>
        /// A required GUID column; each row must supply a value.
        /// </summary>
        private static ColumnModel BuildRequiredGuidColumn(ColumnBuilder c)
        {
            return c.Guid(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnTwo(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnThree(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnFour(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnFive(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnSix(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnSeven(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        /// <summary>
        /// A required double, with the same definition as BuildDoubleColumn and
        /// BuildDoubleColumnTwo.
        /// </summary>
        private static ColumnModel BuildRequiredDoubleColumn(ColumnBuilder c)
        {
            return c.Double(nullable: false);
        }

        private static ColumnModel BuildRequiredIntColumnEight(ColumnBuilder c)
        {
            return c.Int(nullable: false);
        }

        /// <summary>
        /// Required boolean, so each row must hold true or false.
        /// </summary>
        private static ColumnModel BuildRequiredBoolColumn(ColumnBuilder c)
        {
            return c.Boolean(nullable: false);
        }

        private static ColumnModel BuildRequiredDoubleColumnTwo(ColumnBuilder c)
        {
            return c.Double(nullable: false);
        }

        private static ColumnModel BuildRequiredDoubleColumnThree(ColumnBuilder c)
        {
            return c.Double(nullable: false);
        }

        /// <summary>
        /// Leaves nullable unset, so this matches BuildColumnLength50 rather than
        /// BuildRequiredColumnLength50; the Four and Five variants below behave the same way.
        /// </summary>
        private static ColumnModel BuildRequiredColumnLength50Three(ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }

        private static ColumnModel BuildRequiredColumnLength50Four(ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }

        /// <summary>
        /// Leaves nullable unset, giving the same definition as BuildGuidColumn rather than
        /// BuildRequiredGuidColumn.
        /// </summary>
        private static ColumnModel BuildRequiredGuidColumnTwo(ColumnBuilder c)
        {
            return c.Guid();
        }

        private static ColumnModel BuildRequiredColumnLength50Five(ColumnBuilder c)
        {
            return c.String(maxLength: 50);
        }

        private static ColumnModel BuildRequiredColumnLength50Six(ColumnBuilder c)
        {
            // Passes nullable: false with a 50-character cap, matching
            // BuildRequiredColumnLength50.
            return c.String(nullable: false, maxLength: 50);
        }
    }
}
