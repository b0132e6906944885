using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace Support
{
    /// <summary>
    /// Column builders the obfuscator moved out of the migrations: each passes its arguments to
    /// the <see cref="ColumnBuilder"/> method of the same shape.
    /// </summary>
    internal static class ColumnDefinitions
    {
        internal static ColumnModel esj(ColumnBuilder c, bool? nullable, int? maxLength, bool? fixedLength, bool? unicode, string defaultValue, string defaultValueSql, string name, string storeType, IDictionary<string, AnnotationValues> annotations)
        {
            return c.String(nullable, maxLength, fixedLength, unicode, defaultValue, defaultValueSql, name, storeType, annotations);
        }
    }

    internal static class BooleanColumnBuilder
    {
        internal static ColumnModel eia(ColumnBuilder c, bool? nullable, bool identity, int? defaultValue, string defaultValueSql, string name, string storeType, IDictionary<string, AnnotationValues> annotations)
        {
            return c.Int(nullable, identity, defaultValue, defaultValueSql, name, storeType, annotations);
        }
    }

    internal static class ColumnDefaults
    {
        internal static ColumnModel exd(ColumnBuilder c, bool? nullable, bool identity, Guid? defaultValue, string defaultValueSql, string name, string storeType, IDictionary<string, AnnotationValues> annotations)
        {
            return c.Guid(nullable, identity, defaultValue, defaultValueSql, name, storeType, annotations);
        }
    }

    internal static class Holder418
    {
        internal static ColumnModel gll(ColumnBuilder c, bool? nullable, int? maxLength, bool? fixedLength, byte[] defaultValue, string defaultValueSql, bool timestamp, string name, string storeType, IDictionary<string, AnnotationValues> annotations)
        {
            return c.Binary(nullable, maxLength, fixedLength, defaultValue, defaultValueSql, timestamp, name, storeType, annotations);
        }
    }

    /// <summary>
    /// Puts the schema (owner) into a script.
    /// </summary>
    internal static class ResourceNames
    {
        internal static string esp(string script, string ownerSchema)
        {
            return string.Format(script, ownerSchema);
        }

        internal static string FormatScript(string script, string databaseVariant)
        {
            return string.Format(script, databaseVariant);
        }
    }

    /// <summary>
    /// Reads a migration's resource (its model snapshot).
    /// </summary>
    internal static class ResourceReader
    {
        internal static string dxg(ResourceManager resources, string name)
        {
            return resources.GetString(name);
        }
    }

    /// <summary>
    /// The database type of the migrations: the one the context found for its connection.
    /// </summary>
    internal static class MigrationDatabase
    {
        internal static DatabaseType GetDatabaseType()
        {
            return DraraLixDbContext.DatabaseType;
        }
    }

    internal static class Holder193
    {
        internal static StringPropertyConfiguration ToStringConfig(StringPropertyConfiguration configuration)
        {
            return configuration;
        }
    }

    internal static class InstanceHolder448
    {
        /// <summary>
        /// The identifier is hidden like the other keys of its table; it is not known here.
        /// </summary>
        internal static Guid GetGuid()
        {
            return Guid.Empty;
        }
    }
}
