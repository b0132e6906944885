/*
 * An Entity Framework 6 code-based migration that renames one column, adds a foreign key with an
 * index, and moves data between tables. It moves the data by reading the current database through
 * plain ADO.NET connections and queuing per-row SQL statements with Sql(). Every table name,
 * column name, query and statement template comes from ManifestResourceLoader.GetString2 and is
 * filled in with string.Format. The reading helpers pick a MySQL or SqlClient connection from
 * DraraLixCore.Common.GetCurrentDatabaseType and the configured connection string, and they log
 * then rethrow any exception through DraraLixCore.ExceptionHandler. Sql() only queues operations
 * that EF runs after Up or Down returns, so every read sees the database as it was before this
 * migration's own statements.
 */
namespace DraraLix.DataLayer.Migrations
{
	using System.Data.Entity.Migrations;
	using System.Resources;
    using System;
    using System.Collections.Generic;

    using System.Data;
    using System.Data.SqlClient;
    using MySql.Data.MySqlClient;
    using Support;

	/// <summary>
	/// Implements IMigrationMetadata explicitly, so EF reads Id, Source and Target through the
	/// interface and none of them is a public member of the class.
	/// </summary>
	public sealed class DraraLix2015Objects_Update1 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
	{
		/// <summary>
		/// Looks up the .resources embedded under this class's full type name; only Target reads
		/// from it.
		/// </summary>
		private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLix2015Objects_Update1));
        /// <summary>
        /// Migration id that EF uses to order migrations and to match them against its history; it
        /// comes from the resource loader, not from Resources.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get
            {
                return ManifestResourceLoader.GetString2(409839);
            } //Id
        }

        /// <summary>
        /// Returns null, so this class supplies no source model.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get
            {
                return null;
            } //Source
        }

        /// <summary>
        /// Target model read from Resources under a key given by the resource loader;
        /// ResourceManager.GetString returns null for a missing key and throws if the resources
        /// themselves cannot be found.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get
            {
                return this.Resources.GetString(ManifestResourceLoader.GetString2(143141));
            } //Target
        }
        public DraraLix2015Objects_Update1()
        {
        }

		/// <summary>
		/// The four helpers do their reads now and queue their statements, and the rename, foreign
		/// key and index are queued after them, so all the data statements run before the rename.
		/// </summary>
		public override void Up()
		{
            Up_MoveSerialPortsToOwnTable();
            Up_UpdateChannelsUnitId();
            Up_InsertParameterData();
            Up_InsertReportData();
            RenameColumn(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(6144), ManifestResourceLoader.GetString2(1037));
            // Foreign key from the same dependent column that CreateIndex indexes below to the
            // principal column of the other table, with cascade delete turned on.
            AddForeignKey(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(1186), ManifestResourceLoader.GetString2(145947), ManifestResourceLoader.GetString2(1), true);
            CreateIndex(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(1186));
		}
		
		/// <summary>
		/// Queues the data-restoring helpers first and then reverses Up's rename, foreign key and
		/// index; the helpers' reads also run now, against the database as Up left it, before any
		/// Down operation executes.
		/// </summary>
		public override void Down()
		{
            Down_DeleteParameterData();
            Down_FillComInSourcesTable();
            Down_FillUnitStrInChannelTable();
            // Swaps the two column names used by the rename in Up.
            RenameColumn(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(1037), ManifestResourceLoader.GetString2(6144));
            DropForeignKey(ManifestResourceLoader.GetString2(133683), ManifestResourceLoader.GetString2(1186), ManifestResourceLoader.GetString2(145947));
            DropIndex(ManifestResourceLoader.GetString2(133683), new string[] { ManifestResourceLoader.GetString2(1186) });
		}

        /// <summary>
        /// Reads the source query once and queues two kinds of statement: one for each distinct
        /// column 2 value, carrying a new Guid and columns 3 to 6, and one for each row, carrying
        /// that Guid and the row's column 0.
        /// </summary>
        void Up_MoveSerialPortsToOwnTable()
        {
            DraraLix.DataLayer.EfClasses.DatabaseType dbType;
            Dictionary<string, System.Guid> listbusCh;
            string connString = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            MySqlCommand mycmd = null;
            SqlCommand sqlcmd = null;
            SqlCommand ordcmd = null;
            IDataReader rdr = null;
            System.Guid busChGuid;
            string unitStr;
            Exception exPass = null;
            try
            {
                dbType = DraraLixCore.Common.GetCurrentDatabaseType();
                listbusCh = new Dictionary<string, System.Guid>();
                // Looked up by name in the application configuration; if the entry is missing the
                // indexer gives null, this line throws NullReferenceException, and the catch logs
                // and rethrows it.
                connString = global::System.Configuration.ConfigurationManager.ConnectionStrings[ManifestResourceLoader.GetString2(191332)].ConnectionString;
                // Only MySql gets a MySqlConnection; every other database type, Oracle included,
                // gets a SqlConnection, and the command branches below cast to the matching class.
                if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    con = new global::MySql.Data.MySqlClient.MySqlConnection(connString);
                else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                else
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                con.Open();
                if ((con.State == ConnectionState.Connecting) || (con.State == ConnectionState.Open))
                {
                    // All three branches run the same query text and differ only in the command
                    // class, which must match the connection's provider for the cast to succeed.
                    if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    {
                        mycmd = new global::MySql.Data.MySqlClient.MySqlCommand(ManifestResourceLoader.GetString2(191375), (global::MySql.Data.MySqlClient.MySqlConnection)con);
                        mycmd.CommandType = CommandType.Text;
                        cmd = mycmd;
                    } //if
                    else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    {
                        sqlcmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(191375), (global::System.Data.SqlClient.SqlConnection)con);
                        sqlcmd.CommandType = CommandType.Text;
                        cmd = sqlcmd;
                    } //if
                    else
                    {
                        ordcmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(191375), (global::System.Data.SqlClient.SqlConnection)con);
                        ordcmd.CommandType = CommandType.Text;
                        cmd = ordcmd;
                    } //if
                    // The reader stays open for the whole loop; the loop only calls Sql(), which
                    // queues text and does not use con.
                    rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Progress output of column 1 for each row; it has no effect on the queued
                        // statements.
                        Console.WriteLine(rdr.GetString(1));

                        // listbusCh maps each distinct column 2 value to one Guid. For example,
                        // rows X, X, Y queue two statements from the first template, one per
                        // distinct value, and three from the second, one per row, with both X rows
                        // pointing at X's Guid. A NULL in column 2 makes GetString throw.
                        if (listbusCh.ContainsKey(rdr.GetString(2)) == false)
                        {
                            // The Guid is generated here rather than by the database, so it is
                            // known at once and can be written into later statements before
                            // anything has run.
                            busChGuid = System.Guid.NewGuid();
                            listbusCh.Add(rdr.GetString(2), busChGuid);
                            unitStr = "";
                            // Picks one of three database-specific strings, passed as the last
                            // format argument; Up_InsertParameterData and Up_InsertReportData pick
                            // from the same three values.
                            if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                                unitStr = ManifestResourceLoader.GetString2(147827);
                            else if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                                unitStr = ManifestResourceLoader.GetString2(147838);
                            else
                                unitStr = ManifestResourceLoader.GetString2(147808);
                            // Placeholders are {0} the new Guid, {1} the column 2 key, {2} to {5}
                            // the raw values of columns 3 to 6, and {6} the database-specific
                            // string, all placed straight into the text by string.Format.
                            Sql(string.Format(ManifestResourceLoader.GetString2(191613), busChGuid, rdr.GetString(2), rdr[3], rdr[4], rdr[5], rdr[6], unitStr));
                        } //if
                        // Queued for every row, the first of each group included, and always after
                        // the statement that carries the same Guid, so that order is kept when EF
                        // runs the queue.
                        Sql(string.Format(ManifestResourceLoader.GetString2(191943)
                            , listbusCh[rdr.GetString(2)], rdr[0]));
                    } //while
                    rdr.Close();
                } //if
                con.Close();
            } //try
            catch (Exception ex)
			{
                exPass = ex;
                // Logged and rethrown with a bare throw, so the original stack trace is kept and
                // the whole migration fails.
                DraraLixCore.ExceptionHandler.LogException(ex);
                throw;
			}
        } //Up_MoveSerialPortsToOwnTable

        /// <summary>
        /// Reads one Guid from the first row of a second query, then queues, for each row of the
        /// main query, one statement that carries that Guid together with the row's columns 0 and
        /// 1.
        /// </summary>
        void Up_UpdateChannelsUnitId()
        {
            string connString = null;
            DraraLix.DataLayer.EfClasses.DatabaseType dbType;
            // Two connections are needed because the main reader stays open while the second query
            // is read, and a SqlClient connection without MARS allows only one open reader.
            IDbConnection con = null, conTest = null;
            IDbCommand cmd = null;
            IDbCommand cmdTest = null;
            MySqlCommand mycmd = null, mycmdTest = null;
            SqlCommand sqlcmd = null, sqlcmdTest = null;
            SqlCommand ordcmd = null, ordcmdTest = null;
            IDataReader rdr = null;
            IDataReader rdrTest = null;
            System.Guid guid;
            System.Exception exPass = null;
            try
            {
                connString = global::System.Configuration.ConfigurationManager.ConnectionStrings[ManifestResourceLoader.GetString2(191332)].ConnectionString;
                dbType = DraraLixCore.Common.GetCurrentDatabaseType();
                if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                {
                    con = new global::MySql.Data.MySqlClient.MySqlConnection(connString);
                    conTest = new global::MySql.Data.MySqlClient.MySqlConnection(connString);
                } //if
                else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                {
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                    conTest = new global::System.Data.SqlClient.SqlConnection(connString);
                } //if
                else
                {
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                    conTest = new global::System.Data.SqlClient.SqlConnection(connString);
                } //if
                con.Open();
                conTest.Open();
                if ((con.State == ConnectionState.Connecting) || (con.State == ConnectionState.Open))
                {
                    if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    {
                        mycmd = new global::MySql.Data.MySqlClient.MySqlCommand(ManifestResourceLoader.GetString2(192052), (global::MySql.Data.MySqlClient.MySqlConnection)con);
                        mycmd.CommandType = CommandType.Text;
                        cmd = mycmd;
                        mycmdTest = new global::MySql.Data.MySqlClient.MySqlCommand(ManifestResourceLoader.GetString2(192157), (global::MySql.Data.MySqlClient.MySqlConnection)conTest);
                        mycmdTest.CommandType = CommandType.Text;
                        cmdTest = mycmdTest;
                    } //if
                    else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    {
                        sqlcmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(192052), (global::System.Data.SqlClient.SqlConnection)con);
                        sqlcmd.CommandType = CommandType.Text;
                        cmd = sqlcmd;
                        sqlcmdTest = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(192157), (global::System.Data.SqlClient.SqlConnection)conTest);
                        sqlcmdTest.CommandType = CommandType.Text;
                        cmdTest = sqlcmdTest;
                    } //if
                    else
                    {
                        ordcmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(192052), (global::System.Data.SqlClient.SqlConnection)con);
                        ordcmd.CommandType = CommandType.Text;
                        cmd = ordcmd;
                        ordcmdTest = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(192157), (global::System.Data.SqlClient.SqlConnection)conTest);
                        ordcmdTest.CommandType = CommandType.Text;
                        cmdTest = ordcmdTest;
                    } //if
                    rdr = cmd.ExecuteReader();
                    rdrTest = cmdTest.ExecuteReader();
                    // Only the first row is read; if the query returns none, Read returns false,
                    // GetGuid throws, and the catch fails the migration.
                    rdrTest.Read();
                    guid = rdrTest.GetGuid(0);
                    while (rdr.Read())
                    {
                        Console.WriteLine(rdr.GetString(2));
                        // Placeholders are {0} the single Guid, which is the same for every row,
                        // and {1} and {2} for columns 0 and 1 of the current row.
                        Sql(string.Format(ManifestResourceLoader.GetString2(192276)
                            , guid, rdr[0], rdr[1]));
                    } //while
                    rdrTest.Close();
                    rdr.Close();
                } //if
                con.Close();
                conTest.Close();
            } //try
            catch (Exception ex)
			{
                exPass = ex;
                DraraLixCore.ExceptionHandler.LogException(ex);
                throw;
			}
        } //Up_UpdateChannelsUnitId

        /// <summary>
        /// Queues seven fixed statements; the first six take the database-specific string as {0}
        /// and the last takes no argument.
        /// </summary>
        void Up_InsertParameterData()
        {
            string connString = null;
            // connString here receives one of the three database-specific strings rather than a
            // value from configuration; the empty string is only a starting value, because every
            // branch below assigns one.
            connString = "";
            if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                connString = ManifestResourceLoader.GetString2(147827); //same as above in Up_MoveSerialPortsToOwnTable()
            else if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                connString = ManifestResourceLoader.GetString2(147838); //same as above in Up_MoveSerialPortsToOwnTable()
            else
                connString = ManifestResourceLoader.GetString2(147808); //same as above in Up_MoveSerialPortsToOwnTable()

            Sql(string.Format(ManifestResourceLoader.GetString2(192414), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(192916), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(193372), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(193704), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(194074), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(194452), connString));
            // Passed without string.Format, so any braces in this text are not treated as format
            // items.
            Sql(ManifestResourceLoader.GetString2(195106));
        } //Up_InsertParameterData

        /// <summary>
        /// For each row of the source query, it looks up a string with a per-row query keyed by the
        /// Guid in column 3, then queues a statement with that string and the row's columns 0 and
        /// 1, skipping rows whose lookup gives nothing.
        /// </summary>
        void Down_FillUnitStrInChannelTable()
        {
            string connString = null;
            DraraLix.DataLayer.EfClasses.DatabaseType dbType;
            IDbConnection con = null, conTest = null;
            IDbCommand srcCmd = null;
            MySqlCommand mysrccmd = null;
            SqlCommand sqlsrccmd = null;
            SqlCommand ordsrccmd = null;
            IDataReader rdr = null;
            IDbCommand cmdTest = null;
            MySqlCommand mycmdTest = null;
            SqlCommand sqlcmdTest = null;
            SqlCommand ordcmdTest = null;
            string unitStr;
            System.Exception exPass = null;
            try
            {
                connString = global::System.Configuration.ConfigurationManager.ConnectionStrings[ManifestResourceLoader.GetString2(191332)].ConnectionString;
                dbType = DraraLixCore.Common.GetCurrentDatabaseType();
                if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    con = new global::MySql.Data.MySqlClient.MySqlConnection(connString);
                else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                else
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                // Clone gives a second, unopened connection with the same settings, so the per-row
                // lookups can run while rdr still holds con; both SqlConnection and
                // MySqlConnection implement ICloneable.
                conTest = (IDbConnection)((ICloneable)con).Clone();
                con.Open();
                conTest.Open();
                if ((con.State == ConnectionState.Connecting) || (con.State == ConnectionState.Open))
                {
                    if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    {
                        mysrccmd = new global::MySql.Data.MySqlClient.MySqlCommand(ManifestResourceLoader.GetString2(195207), (global::MySql.Data.MySqlClient.MySqlConnection)con);
                        mysrccmd.CommandType = CommandType.Text;
                        srcCmd = mysrccmd;
                    } //if
                    else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    {
                        sqlsrccmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(195207), (global::System.Data.SqlClient.SqlConnection)con);
                        sqlsrccmd.CommandType = CommandType.Text;
                        srcCmd = sqlsrccmd;
                    } //if
                    else
                    {
                        ordsrccmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(195207), (global::System.Data.SqlClient.SqlConnection)con);
                        ordsrccmd.CommandType = CommandType.Text;
                        srcCmd = ordsrccmd;
                    } //if
                    // Columns read from each row are 2 for progress output, 3 as the lookup Guid,
                    // and 0 and 1 for the queued statement.
                    rdr = srcCmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        Console.WriteLine(rdr.GetString(2));
                        if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                        {
                            // A new command is built for each row, with {0} the row's column 3
                            // Guid and {1} a fixed resource string; GetGuid throws if that column
                            // is NULL.
                            mycmdTest = new global::MySql.Data.MySqlClient.MySqlCommand(string.Format(ManifestResourceLoader.GetString2(195351), rdr.GetGuid(3), ManifestResourceLoader.GetString2(195438)), (global::MySql.Data.MySqlClient.MySqlConnection)conTest);
                            mycmdTest.CommandType = CommandType.Text;
                            cmdTest = mycmdTest;
                        } //if
                        else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                        {
                            sqlcmdTest = new global::System.Data.SqlClient.SqlCommand(string.Format(ManifestResourceLoader.GetString2(195351), rdr.GetGuid(3), ManifestResourceLoader.GetString2(195438)), (global::System.Data.SqlClient.SqlConnection)conTest);
                            sqlcmdTest.CommandType = CommandType.Text;
                            cmdTest = sqlcmdTest;
                        } //if
                        else
                        {
                            ordcmdTest = new global::System.Data.SqlClient.SqlCommand(string.Format(ManifestResourceLoader.GetString2(195351), rdr.GetGuid(3), ManifestResourceLoader.GetString2(195438)), (global::System.Data.SqlClient.SqlConnection)conTest);
                            ordcmdTest.CommandType = CommandType.Text;
                            cmdTest = ordcmdTest;
                        } //if
                        // ExecuteScalar gives the first column of the first row, or null when
                        // there are no rows; Convert.ToString turns both null and DBNull into an
                        // empty string.
                        unitStr = Convert.ToString(cmdTest.ExecuteScalar());
                        // A blank result queues no statement, so a lookup that finds no row, NULL
                        // or only whitespace leaves that row out.
                        if (string.IsNullOrWhiteSpace(unitStr) == false)
                            Sql(string.Format(ManifestResourceLoader.GetString2(195441), unitStr, rdr[0], rdr[1]));
                    } //while
                    rdr.Close();
                    conTest.Close();
                } //if
                con.Close();
            } //try
            catch (Exception ex)
            {
                exPass = ex;
                DraraLixCore.ExceptionHandler.LogException(ex);
                throw;
			}
        } //Down_FillUnitStrInChannelTable

        /// <summary>
        /// For each source row, it reads the first row of a per-row query keyed by the Guid in
        /// column 2, then queues one statement built from that row's columns 1 to 5 and the source
        /// row's column 0.
        /// </summary>
        void Down_FillComInSourcesTable()
        {
            string connString = null;
            DraraLix.DataLayer.EfClasses.DatabaseType dbType;
            IDbConnection con = null, conTest = null;
            IDbCommand srcCmd = null, dstCmd = null;
            MySqlCommand mysrccmd = null, mydstcmd = null;
            SqlCommand sqlsrccmd = null, sqldstcmd = null;
            SqlCommand ordsrccmd = null, orddstcmd = null;
            IDataReader rdr = null, rdrTest = null;
            System.Exception exPass = null;
            try
            {
                connString = global::System.Configuration.ConfigurationManager.ConnectionStrings[ManifestResourceLoader.GetString2(191332)].ConnectionString;
                dbType = DraraLixCore.Common.GetCurrentDatabaseType();
                if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    con = new global::MySql.Data.MySqlClient.MySqlConnection(connString);
                else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                else
                    con = new global::System.Data.SqlClient.SqlConnection(connString);
                // A second, unopened connection with the same settings, so the per-row lookup
                // readers can run on it while rdr holds con.
                conTest = (IDbConnection)((ICloneable)con).Clone();
                con.Open();
                conTest.Open();
                if ((con.State == ConnectionState.Connecting) || (con.State == ConnectionState.Open))
                {
                    if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                    {
                        mysrccmd = new global::MySql.Data.MySqlClient.MySqlCommand(ManifestResourceLoader.GetString2(195581), (global::MySql.Data.MySqlClient.MySqlConnection)con);
                        mysrccmd.CommandType = CommandType.Text;
                        srcCmd = mysrccmd;
                    } //if
                    else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                    {
                        sqlsrccmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(195581), (global::System.Data.SqlClient.SqlConnection)con);
                        sqlsrccmd.CommandType = CommandType.Text;
                        srcCmd = sqlsrccmd;
                    } //if
                    else
                    {
                        ordsrccmd = new global::System.Data.SqlClient.SqlCommand(ManifestResourceLoader.GetString2(195581), (global::System.Data.SqlClient.SqlConnection)con);
                        ordsrccmd.CommandType = CommandType.Text;
                        srcCmd = ordsrccmd;
                    } //if
                    rdr = srcCmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        Console.WriteLine(rdr.GetString(1));
                        if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                        {
                            // Builds a new command for each row, with {0} the source row's column
                            // 2 Guid and {1} the same fixed resource string used by
                            // Down_FillUnitStrInChannelTable.
                            mydstcmd = new global::MySql.Data.MySqlClient.MySqlCommand(string.Format(ManifestResourceLoader.GetString2(195727), rdr.GetGuid(2), ManifestResourceLoader.GetString2(195438)), (global::MySql.Data.MySqlClient.MySqlConnection)conTest);
                            mydstcmd.CommandType = CommandType.Text;
                            dstCmd = mydstcmd;
                        } //if
                        else if (dbType == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                        {
                            sqldstcmd = new global::System.Data.SqlClient.SqlCommand(string.Format(ManifestResourceLoader.GetString2(195727), rdr.GetGuid(2), ManifestResourceLoader.GetString2(195438)), (global::System.Data.SqlClient.SqlConnection)conTest);
                            sqldstcmd.CommandType = CommandType.Text;
                            dstCmd = sqldstcmd;
                        } //if
                        else
                        {
                            orddstcmd = new global::System.Data.SqlClient.SqlCommand(string.Format(ManifestResourceLoader.GetString2(195727), rdr.GetGuid(2), ManifestResourceLoader.GetString2(195438)), (global::System.Data.SqlClient.SqlConnection)conTest);
                            orddstcmd.CommandType = CommandType.Text;
                            dstCmd = orddstcmd;
                        } //if
                        // Runs on conTest while rdr stays open on con.
                        rdrTest = dstCmd.ExecuteReader();
                        // Only the first row is used; if there is none, Read returns false and
                        // GetString(1) below throws.
                        rdrTest.Read();
                        // Placeholders {0} to {4} are columns 1 to 5 of the lookup row and {5} is
                        // the source row's column 0; GetString(1) throws if that column is NULL.
                        Sql(string.Format(ManifestResourceLoader.GetString2(195915)
                            , rdrTest.GetString(1), rdrTest[2], rdrTest[3], rdrTest[4], rdrTest[5], rdr[0]));
                        // This reader must be closed before the next iteration calls ExecuteReader
                        // on conTest, because the connection allows one open reader at a time.
                        rdrTest.Close();
                    } //while
                    rdr.Close();
                    conTest.Close();
                } //if
                con.Close();
            } //try
            catch (Exception ex)
			{
                exPass = ex;
                DraraLixCore.ExceptionHandler.LogException(ex);
                throw;
			}
        } //Down_FillComInSourcesTable

        /// <summary>
        /// Queues six fixed statements for every database type, then at most one more chosen by
        /// type.
        /// </summary>
        void Down_DeleteParameterData()
        {
            Sql(ManifestResourceLoader.GetString2(196139));
            Sql(ManifestResourceLoader.GetString2(196266));
            Sql(ManifestResourceLoader.GetString2(196393));
            Sql(ManifestResourceLoader.GetString2(196486));
            Sql(ManifestResourceLoader.GetString2(196579));
            Sql(ManifestResourceLoader.GetString2(196680));
            // MySql gets one extra statement, every type that is neither MySql nor Oracle gets
            // another, and Oracle gets neither.
            if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                Sql(ManifestResourceLoader.GetString2(196793));
            else if (DraraLixCore.Common.GetCurrentDatabaseType() != DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                Sql(ManifestResourceLoader.GetString2(197063));
        } //Down_DeleteParameterData

        /// <summary>
        /// Follows the pattern of Up_InsertParameterData: five templates, each filled with the
        /// database-specific string as {0} and queued in this order.
        /// </summary>
        void Up_InsertReportData()
        {
            string connString = null;
            connString = "";
            if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.MySql)
                connString = ManifestResourceLoader.GetString2(147827); //same as in Up_MoveSerialPortsToOwnTable()
            else if (DraraLixCore.Common.GetCurrentDatabaseType() == DraraLix.DataLayer.EfClasses.DatabaseType.Oracle)
                connString = ManifestResourceLoader.GetString2(147838); //same as in Up_MoveSerialPortsToOwnTable()
            else
                connString = ManifestResourceLoader.GetString2(147808); //same as in Up_MoveSerialPortsToOwnTable()

            Sql(string.Format(ManifestResourceLoader.GetString2(197341), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(272661), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(310931), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(386307), connString));
            Sql(string.Format(ManifestResourceLoader.GetString2(400709), connString));
        } //Up_InsertReportData
    } //DraraLix2015Objects_Update1
} //namespace
