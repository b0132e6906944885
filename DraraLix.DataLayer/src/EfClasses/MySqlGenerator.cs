using MySql.Data.Entity;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using DraraLix.Utilities.Utilities;
using System;
using System.Security.Cryptography;
using System.Text;

namespace DraraLix.DataLayer.EfClasses
{
    // ===================================================================================================================================
    //
    // This class is used because there is a maximim characters in table and column names.
    /// <summary>
    /// The MySqlGenerator code added to fix the problem where MySql has a maximum length of identifier length.
    /// </summary>
    public class MySqlGenerator : MySqlMigrationSqlGenerator
    {
        // The MySql has a maximum length (64 characters) of identifier names (tablenames, column names,
        // foreign key names, constraints names, etc).

        /// <summary>
        /// Create an instance of <see cref="MySqlGenerator"/>.
        /// </summary>
        public MySqlGenerator() { }

        private static string StableSuffix(string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name))).ToString();
            }
        }

        /// <summary>
        /// Generating the CreateIndexOperation statement to truncate to maximum length
        /// of MySql identifiers (64) if the index name is greater.
        /// </summary>
        /// <param name="createIndexOperation"><see cref="CreateIndexOperation"/> to truncate. </param>
        /// <returns><see cref="MigrationStatement"/> to execute.</returns>
        protected override MigrationStatement Generate(CreateIndexOperation createIndexOperation)
        {
            string indexName = default(string);
            try
            {
                // MySQL identifiers are limited to 64 characters. Names at or under that length
                // are passed through unchanged.
                if (createIndexOperation.Name.Length > 64)
                {
                    // A Guid derived from the original name is appended so every run gives the same
                    // shortened name. If "IX_" plus the
                    // table name plus the Guid goes past 64 characters, the cut below may drop
                    // some or all of the Guid, so uniqueness is not guaranteed.
                    indexName = $"IX_{createIndexOperation.Table}_{StableSuffix(createIndexOperation.Name)}";
                    // Substring(0, 64) keeps the first 64 characters. A 90-character candidate is
                    // cut to 64.
                    createIndexOperation.Name = (indexName.Length > 64) ? indexName.Substring(0, 64) : indexName;
                }
                return base.Generate(createIndexOperation);
            }
            catch (Exception ex)
            {
                ex.AddMemberInformation(this, createIndexOperation, indexName);
                throw;
            }
        }

        /// <summary>
        /// Generating the DropIndexOperation statement with the same shortened name used on creation.
        /// </summary>
        /// <param name="dropIndexOperation"><see cref="DropIndexOperation"/> to truncate.</param>
        /// <returns><see cref="MigrationStatement"/> to execute.</returns>
        protected override MigrationStatement Generate(DropIndexOperation dropIndexOperation)
        {
            if (dropIndexOperation.Name.Length > 64)
            {
                string indexName = $"IX_{dropIndexOperation.Table}_{StableSuffix(dropIndexOperation.Name)}";
                dropIndexOperation.Name = (indexName.Length > 64) ? indexName.Substring(0, 64) : indexName;
            }
            return base.Generate(dropIndexOperation);
        }

        /// <summary>
        /// Generating the AddForeignKeyOperation statement to truncate to maximum length
        /// of MySql identifiers (64) if the index name is greater.
        /// </summary>
        /// <param name="addForeignKeyOperation"><see cref="AddForeignKeyOperation"/> to truncate.</param>
        /// <returns><see cref="MigrationStatement"/> to execute.</returns>
        protected override MigrationStatement Generate(AddForeignKeyOperation addForeignKeyOperation)
        {
            string keyName = default(string);
            try
            {
                // Foreign-key names follow the same 64-character rule. Shorter names reach the
                // base generator unchanged.
                if (addForeignKeyOperation.Name.Length > 64)
                {
                    // The name is built from the dependent table, the principal table and a Guid
                    // derived from the original name. Long table names push the Guid past the cut;
                    // every run produces the same name for the same key.
                    string temp = $"FK_{addForeignKeyOperation.DependentTable}_{addForeignKeyOperation.PrincipalTable}_{StableSuffix(addForeignKeyOperation.Name)}";
                    keyName = temp;
                    addForeignKeyOperation.Name = (keyName.Length > 64) ? keyName.Substring(0, 64) : keyName;

                }
                return base.Generate(addForeignKeyOperation);
            }
            catch (Exception ex)
            {
                ex.AddMemberInformation(this, addForeignKeyOperation, keyName);
                throw;
            }
        }

        /// <summary>
        /// Generating the DropForeignKeyOperation statement with the same shortened name used on creation.
        /// </summary>
        /// <param name="dropForeignKeyOperation"><see cref="DropForeignKeyOperation"/> to truncate.</param>
        /// <returns><see cref="MigrationStatement"/> to execute.</returns>
        protected override MigrationStatement Generate(DropForeignKeyOperation dropForeignKeyOperation)
        {
            if (dropForeignKeyOperation.Name.Length > 64)
            {
                string keyName = $"FK_{dropForeignKeyOperation.DependentTable}_{dropForeignKeyOperation.PrincipalTable}_{StableSuffix(dropForeignKeyOperation.Name)}";
                dropForeignKeyOperation.Name = (keyName.Length > 64) ? keyName.Substring(0, 64) : keyName;
            }
            return base.Generate(dropForeignKeyOperation);
        }
    }
}
