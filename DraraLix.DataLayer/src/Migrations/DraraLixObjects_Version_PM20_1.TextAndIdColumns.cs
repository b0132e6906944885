/*
 * Supplies the column definitions for one partial migration class: twelve static helpers that each
 * return a string column capped at 50 characters, and one that returns a non-null Guid column.
 * Each helper has the Func<ColumnBuilder, ColumnModel> shape that DbMigration's AddColumn takes,
 * so a method can be passed where the PM30_1 migration writes its columns as inline lambdas. The
 * helpers share no state and can be called in any order. Each catches any exception from the
 * builder, logs it with the builder as context and rethrows it.
 */
using System.Data.Entity.Migrations;

namespace DraraLix.DataLayer.Migrations
{
    public sealed partial class DraraLixObjects_Version_PM20_1 : DbMigration
    {
        /// <summary>
        /// All twelve text helpers pass the same arguments to String, and only the 50 differs from the
        /// unset defaults. Editing one helper's length changes only the columns built through that
        /// helper, not its look-alikes.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateShortTextColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            // The try/catch wrapper is the same in every helper: log through Log with the builder,
            // then rethrow.
            try {
                // The boolean arguments are left unset with default(bool?) rather than false, so
                // String gets no value for them. The 50 is the only explicit setting here.
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                // The builder c is passed to Log as the context object because a static helper has
                // no this to pass, unlike the instance methods in the migration classes.
                Support.ExceptionLogger.Log(exception, c);
                // A bare throw rethrows the same exception with its stack trace kept, so a failing
                // builder call stops the migration step instead of yielding a null ColumnModel.
                throw;
            }
        }

        /// <summary>
        /// Builds exactly the column that CreateShortTextColumn builds. Two such helpers can only
        /// drift apart if someone edits one of them on purpose.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateCodeColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                // In EF6's String overload the first slot is nullable and the second is maxLength.
                // Leaving nullable unset lets EF apply its default nullability, and the column
                // holds at most 50 characters.
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// A title longer than 50 characters will not fit. Raising the limit means changing the 50
        /// in this call.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateTitleColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// A description column here is no wider than a code column: both are capped at 50.
        /// Widening it takes an explicit edit to this helper.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateDescriptionColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        private static System.Data.Entity.Migrations.Model.ColumnModel CreateNameColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// Uses the same 50-character string shape as the other text helpers. If this column must
        /// match the width of a column in another table, the two widths are not linked by this
        /// code.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateReferenceColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        private static System.Data.Entity.Migrations.Model.ColumnModel CreateStatusColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// Returns a 50-character string, not a numeric or enumerated type. Any type values stored
        /// here must fit in 50 characters.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateTypeColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        private static System.Data.Entity.Migrations.Model.ColumnModel CreateCategoryColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        private static System.Data.Entity.Migrations.Model.ColumnModel CreateOwnerColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// Contact values are held in one 50-character string. No splitting or format rule is
        /// applied at this level.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateContactColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// This is the last of the twelve text helpers. A new text column needs its own helper or
        /// one of these, and each keeps the shared try/catch pattern.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateLocationColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                return c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }

        /// <summary>
        /// Unlike the text helpers, this calls Guid and passes an explicit false in its first
        /// Nullable&lt;bool&gt; slot instead of leaving it unset. A default(Guid?) is passed, so no
        /// Guid value is supplied here.
        /// </summary>
        private static System.Data.Entity.Migrations.Model.ColumnModel CreateGuidIdColumn(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            try {
                // In EF6's Guid overload the first false is nullable, which makes the column NOT
                // NULL. The second false is identity, so the store generates no value. With
                // defaultValueSql also null, every insert must supply the Guid itself.
                return c.Guid(new System.Nullable<bool>(false), false, default(System.Nullable<System.Guid>), null, null, null, null);
            }
            catch (System.Exception exception) {
                // Logs with c as context, as the text helpers do, so a failure in either kind of
                // helper is reported the same way before being rethrown.
                Support.ExceptionLogger.Log(exception, c);
                throw;
            }
        }
    }
}
