/*
 * Builds report DataSets for energy, counter, graph and load-profile views from SQL Server, taking
 * the connection string from an Entity Framework context. Each public method opens a connection,
 * runs commands from private builders, and fills ChannelData plus a second table (CostCentre or
 * GraphData). Any exception becomes a null result, with the message in errorMesg. Builders that
 * filter by tag turn the caller's tag list into numbered @tag parameters through
 * BuildTagListParameters, and every builder takes its timeout from application settings.
 * Load-profile data is then processed in memory: optionally bucketed in time, given per-channel
 * statistics, extended with TOTALS rows and sorted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Stateless static helper: every public method creates its own context and connection, so
    /// calls share no state and each returns a fresh DataSet, or null on failure.
    /// </summary>
    public static class DataBuilder
    {
        #region " Public Methods "
        /// <summary>
        /// Returns ChannelData and a CostCentre table holding the OrganizationInfo row for
        /// costCentreId. ChannelData covers the energy, HCS and EEC channels of the listed tags,
        /// with the minimum and maximum DeltaValue between start and end, both bounds inclusive. On
        /// any exception it returns null and errorMesg carries the message; otherwise errorMesg is
        /// empty.
        /// </summary>
        public static DataSet EnergyConsumptionData(string costCentreId, DateTime start, DateTime end, string tagList, out string errorMesg)
        {

            DataSet data = new DataSet();

            try
            {
                // The context serves two roles: its connection string feeds the raw SqlConnection,
                // and its RecordedValues set is queried per channel after that connection is
                // closed.
                using (DraraLixDbContext context = new DraraLixDbContext())
                {
                    using (SqlConnection connection = new SqlConnection(context.Database.Connection.ConnectionString))
                    {
                        SqlCommand command;
                        SqlDataAdapter adapter;

                        //Open database connection
                        connection.Open();
                        if ((connection.State == ConnectionState.Open) | (connection.State == ConnectionState.Connecting))
                        {

                            // The command text is a batch of two SELECTs, so Fill receives two
                            // result sets; the adapter stores the first under the given name and
                            // names further ones by appending a number to it.
                            command = GetEnergyMetersCommand(connection, start, end, tagList);
                            adapter = new SqlDataAdapter(command);
                            int result = adapter.Fill(data, "ChannelData");
                            // Disposing here releases the first command before the variables are
                            // reused; the connection stays open for the cost-centre query.
                            command.Dispose();
                            adapter.Dispose();

                            // This second Fill adds the CostCentre table alongside ChannelData in
                            // the same DataSet.
                            command = GetCostCentreInfoCommand(connection, costCentreId);
                            adapter = new SqlDataAdapter(command);
                            result = adapter.Fill(data, "CostCentre");

                        }

                        // The raw connection is no longer needed; the loop below reads
                        // RecordedValues through the context, which manages its own connection.
                        connection.Close();

                        foreach (DataRow dataRow in data.Tables["ChannelData"].AsEnumerable())
                        {
                            int channelId = (int)dataRow["ChannelId"];
                            int sourceId = (int)dataRow["SourceId"];
                            // The direct casts require these columns to be non-null with exactly
                            // these types; a DBNull or another type throws, and the whole call
                            // then returns null.
                            decimal minValue = (decimal)dataRow["MinValue"];
                            decimal maxValue = (decimal)dataRow["MaxValue"];

                            string maxValueStr;
                            // The maximum is turned into text through double, using the current
                            // culture, because the lookup below matches it as a substring of
                            // DeltaValue; a maximum of 12.5 gives 12.5 under a culture that uses a
                            // point as decimal separator.
                            maxValueStr = ((double)maxValue).ToString();

                            // Only a positive maximum is searched for; a zero or negative maximum
                            // gets a null timestamp.
                            if (maxValue > 0)
                            {

                                // Finds a recorded value in the same window, source and channel
                                // whose DeltaValue contains the maximum's text. No ordering is
                                // applied, so when several rows match, the query does not fix
                                // which one is returned.
                                RecordedValue rv = context.RecordedValues.FirstOrDefault(r => r.Timestamp >= start &&
                                        r.Timestamp <= end &&
                                        r.SourceId == sourceId &&
                                        r.ChannelId == channelId &&
                                        r.DeltaValue.Contains(maxValueStr));

                                if (rv != null)
                                {
                                    dataRow["MaxValueTimestamp"] = ObjectBuilder.GetTimestampStr(rv);
                                }
                                else
                                {
                                    dataRow["MaxValueTimestamp"] = DBNull.Value;
                                }
                            }
                            else
                            {
                                dataRow["MaxValueTimestamp"] = DBNull.Value;
                            }

                            //If EGRP, HCS, EEC meter, use kW instead of W
                            if (((int)dataRow["MeterType"]) > 120 & ((int)dataRow["MeterType"]) < 325)
                            {
                                // For MeterType 121 to 324 inclusive (both comparisons are
                                // strict), the stored values are divided by 1000, so 2500 becomes
                                // 2.5. This runs after the timestamp lookup, which therefore used
                                // the unscaled maximum.
                                dataRow["MinValue"] = minValue / 1000;
                                dataRow["MaxValue"] = maxValue / 1000;
                            }


                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from connecting to a column cast in the loop, discards the partly
                // filled DataSet and reports only the exception message.
                errorMesg = ex.Message;
                return null;
            }

            //Everything OK
            errorMesg = "";

            //Return the dataset
            return data;
        }
        private static SqlCommand GetEnergyMetersCommand(SqlConnection connection, DateTime start, DateTime end, string tagList)
        {
            List<SqlParameter> tagParameters;
            // Parsing happens in each builder because a SqlParameter can belong to only one
            // command's collection, so tag parameters cannot be shared between commands of one
            // report.
            tagList = BuildTagListParameters(tagList, out tagParameters);

            SqlCommand command;

            //Build command object
            command = new SqlCommand(string.Concat(@"SELECT * FROM vwChannelList WHERE (vwChannelList.SourceTag IN (", tagList, @") AND 
                    ((vwChannelList.MeterGroupEnergy = 1) OR (vwChannelList.MeterGroupHCS = 1) OR (vwChannelList.MeterGroupEEC = 1)))" + @"
                    SELECT vwAllMeterChannelData.SourceId, vwAllMeterChannelData.SourceTag, vwAllMeterChannelData.ChannelId, MinValue = Min(DeltaValue), 
	                MaxValue = Max(DeltaValue), vwAllMeterChannelData.MeterId, vwAllMeterChannelData.MeterName, 
	                vwAllMeterChannelData.MeterType, vwAllMeterChannelData.MeterGroupEnergy, vwAllMeterChannelData.MeterGroupStatisticalEnergy  
                    FROM vwAllMeterChannelData INNER JOIN  vwChannelList ON vwAllMeterChannelData.ChannelId = vwChannelList.ChannelId 
                    AND vwAllMeterChannelData.SourceId = vwChannelList.SourceId 
                    WHERE (vwAllMeterChannelData.Timestamp >= @reportStart) AND 
                    (vwAllMeterChannelData.Timestamp <= @reportEnd) AND (vwChannelList.SourceTag IN (", tagList, @"))  
                    AND ((vwChannelList.MeterGroupEnergy = 1) OR (vwChannelList.MeterGroupHCS = 1) OR (vwChannelList.MeterGroupEEC = 1))
                    GROUP BY vwAllMeterChannelData.SourceId, vwAllMeterChannelData.SourceTag, vwAllMeterChannelData.ChannelId, 
	                vwAllMeterChannelData.MeterId, vwAllMeterChannelData.MeterName, 
	                vwAllMeterChannelData.MeterType, vwAllMeterChannelData.MeterGroupEnergy, vwAllMeterChannelData.MeterGroupStatisticalEnergy 
                    ORDER BY vwAllMeterChannelData.MeterType ASC, vwAllMeterChannelData.SourceTag ASC, vwAllMeterChannelData.ChannelId ASC"), connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            //Add parameters
            SqlParameter parameter;

            // DateTime2 keeps the full precision of the .NET DateTime, so boundary rows compare
            // against the exact start and end.
            parameter = new SqlParameter("@reportStart", SqlDbType.DateTime2);
            parameter.Value = start;
            command.Parameters.Add(parameter);

            parameter = new SqlParameter("@reportEnd", SqlDbType.DateTime2);
            parameter.Value = end;
            command.Parameters.Add(parameter);

            // SqlClient binds text-command parameters by name, so adding the tag parameters after
            // the dates has no effect on matching.
            command.Parameters.AddRange(tagParameters.ToArray());

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Returns the OrganizationInfo rows whose Id equals costCentreId; run after the channel
        /// query on the same open connection.
        /// </summary>
        private static SqlCommand GetCostCentreInfoCommand(SqlConnection connection, string costCentreId)
        {

            SqlCommand command;

            //Build command object
            command = new SqlCommand(@"Select * From OrganizationInfo Where Id = @costCentreId", connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            SqlParameter parameter;

            // With size 5 on a variable-length type, SqlClient sends at most five characters, so a
            // longer id is truncated before the comparison.
            parameter = new SqlParameter("@costCentreId", SqlDbType.NVarChar, 5);
            parameter.Value = costCentreId;
            command.Parameters.Add(parameter);

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Follows the EnergyConsumptionData flow, but fills ChannelData from the transformer-list
        /// query and does no per-row post-processing. Returns null with the message on failure and
        /// an empty message on success.
        /// </summary>
        public static DataSet EnergyCountersData(string costCentreId, DateTime start, DateTime end, string tagList, out string errorMesg)
        {

            DataSet data = new DataSet();

            try
            {
                using (DraraLixDbContext context = new DraraLixDbContext())
                {
                    using (SqlConnection connection = new SqlConnection(context.Database.Connection.ConnectionString))
                    {
                        SqlCommand command;
                        SqlDataAdapter adapter;

                        //Open database connection
                        connection.Open();
                        if ((connection.State == ConnectionState.Open) | (connection.State == ConnectionState.Connecting))
                        {

                            command = GetCountersCommand(connection, start, end, tagList);
                            adapter = new SqlDataAdapter(command);
                            int result = adapter.Fill(data, "ChannelData");
                            command.Dispose();
                            adapter.Dispose();

                            // GetCounterCenterInfoCommand builds the same OrganizationInfo lookup
                            // as GetCostCentreInfoCommand.
                            command = GetCounterCenterInfoCommand(connection, costCentreId);
                            adapter = new SqlDataAdapter(command);
                            result = adapter.Fill(data, "CostCentre");

                        }

                        connection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                errorMesg = ex.Message;
                return null;
            }

            //Everything OK
            errorMesg = "";

            //Return the dataset
            return data;
        }
        /// <summary>
        /// Batch of two SELECTs. The first returns the vwXformerList rows for the tags. The second
        /// returns, per source and channel, the Sum of DeltaValue over the inclusive window.
        /// MinValue and MaxValue both hold that same sum, and unlike the energy query no
        /// meter-group filter is applied.
        /// </summary>
        private static SqlCommand GetCountersCommand(SqlConnection connection, DateTime start, DateTime end, string tagList)
        {
            List<SqlParameter> tagParameters;
            tagList = BuildTagListParameters(tagList, out tagParameters);

            SqlCommand command;

            //Build command object
            command = new SqlCommand(string.Concat(@"SELECT * FROM vwXformerList WHERE (vwXformerList.SourceTag IN (", tagList, @"))" + @"
                    SELECT vwAllMeterChannelData.SourceId, vwAllMeterChannelData.SourceTag, vwAllMeterChannelData.ChannelId, 
	               MinValue = Sum(DeltaValue), 
	                MaxValue = Sum(DeltaValue),                     	
                    vwAllMeterChannelData.MeterId, vwAllMeterChannelData.MeterName, 
	                vwAllMeterChannelData.MeterType, vwAllMeterChannelData.MeterGroupEnergy 
                    FROM vwAllMeterChannelData INNER JOIN  vwXformerList ON vwAllMeterChannelData.ChannelId = vwXformerList.ChannelId 
                    AND vwAllMeterChannelData.SourceId = vwXformerList.SourceId 
                    WHERE (vwAllMeterChannelData.Timestamp >= @reportStart) AND 
                    (vwAllMeterChannelData.Timestamp <= @reportEnd) AND (vwXformerList.SourceTag IN (", tagList, @"))
                    GROUP BY vwAllMeterChannelData.SourceId, vwAllMeterChannelData.SourceTag, vwAllMeterChannelData.ChannelId, 
	               vwAllMeterChannelData.MeterId, vwAllMeterChannelData.MeterName, 
	                vwAllMeterChannelData.MeterType, vwAllMeterChannelData.MeterGroupEnergy 
                    ORDER BY vwAllMeterChannelData.MeterType ASC, vwAllMeterChannelData.SourceTag ASC, vwAllMeterChannelData.ChannelId ASC"), connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            //Add parameters
            SqlParameter parameter;

            parameter = new SqlParameter("@reportStart", SqlDbType.DateTime2);
            parameter.Value = start;
            command.Parameters.Add(parameter);

            parameter = new SqlParameter("@reportEnd", SqlDbType.DateTime2);
            parameter.Value = end;
            command.Parameters.Add(parameter);

            command.Parameters.AddRange(tagParameters.ToArray());

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Same text and parameter as GetCostCentreInfoCommand; the id is likewise limited to five
        /// characters.
        /// </summary>
        private static SqlCommand GetCounterCenterInfoCommand(SqlConnection connection, string costCentreId)
        {

            SqlCommand command;

            //Build command object
            command = new SqlCommand(@"Select * From OrganizationInfo Where Id = @costCentreId", connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            SqlParameter parameter;

            parameter = new SqlParameter("@costCentreId", SqlDbType.NVarChar, 5);
            parameter.Value = costCentreId;
            command.Parameters.Add(parameter);

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Fills ChannelData with the non-energy channels of the listed tags. Fills GraphData with
        /// DeltaValue averaged per source, channel and time bucket, where DetermineInterval sets
        /// the bucket width from the requested range. Returns null with the message on failure.
        /// </summary>
        public static DataSet RecordedValuesGraphsData(DateTime start, DateTime end, string tagList, bool compressData, out string errorMesg)
        {

            DataSet data = new DataSet();

            try
            {
                using (DraraLixDbContext context = new DraraLixDbContext())
                {
                    using (SqlConnection connection = new SqlConnection(context.Database.Connection.ConnectionString))
                    {
                        SqlCommand command;
                        SqlDataAdapter adapter;
                        DataTable tempTable;

                        //Open database connection
                        connection.Open();
                        if ((connection.State == ConnectionState.Open) | (connection.State == ConnectionState.Connecting))
                        {

                            command = GetSelectedChannelsDataCommand(connection, start, end, tagList);
                            adapter = new SqlDataAdapter(command);
                            int result = adapter.Fill(data, "ChannelData");
                            command.Dispose();
                            adapter.Dispose();

                            //Determine interval
                            int interval = DetermineInterval(start, end);

                            // The interval is in minutes; a 7-day range gives 15 from
                            // DetermineInterval, so each GraphData row averages one 15-minute
                            // slot.
                            command = GetGraphDataCommand(connection, start, end, tagList, interval);
                            adapter = new SqlDataAdapter(command);
                            // Filling a standalone named table and adding it afterwards gives the
                            // DataSet a table called GraphData rather than a default name.
                            tempTable = new DataTable("GraphData");
                            result = adapter.Fill(tempTable);

                            if (tempTable != null)
                            {
                                data.Tables.Add(tempTable);
                            }

                        }

                        connection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                errorMesg = ex.Message;
                return null;
            }

            //Everything OK
            errorMesg = "";

            //Return the dataset
            return data;
        }
        /// <summary>
        /// Returns channel-list rows for the tags. In SQL, AND binds tighter than OR, so the filter
        /// reads as (all three energy groups are 0 and the demand and event-log conditions hold) or
        /// MeterGroupPQDIF = 1. That group is ANDed with the tag match, so a PQDIF channel is kept
        /// even if it belongs to an energy group.
        /// </summary>
        private static SqlCommand GetSelectedChannelsDataCommand(SqlConnection connection, DateTime start, DateTime end, string tagList)
        {
            List<SqlParameter> tagParameters;
            tagList = BuildTagListParameters(tagList, out tagParameters);

            SqlCommand command;

            //Build command object
            command = new SqlCommand(string.Concat(@"SELECT * FROM vwChannelList WHERE (vwChannelList.SourceTag IN (", tagList, @"))
                        AND ((vwChannelList.MeterGroupEnergy = 0) 
		                        AND (vwChannelList.MeterGroupHCS = 0) 
		                        AND (vwChannelList.MeterGroupEEC = 0)                       
		                        AND (vwChannelList.MeterGroupDemandMinAvgMax = 0 OR vwChannelList.ChannelType = 6)
		                        AND (vwChannelList.MeterGroupEventLog = 0 OR vwChannelList.MeterGroupEventLog IS NULL) 
		                        OR vwChannelList.MeterGroupPQDIF = 1)"), connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            //Add parameters
            SqlParameter parameter;

            parameter = new SqlParameter("@reportStart", SqlDbType.DateTime2);
            parameter.Value = start;
            parameter = command.Parameters.Add(parameter);
            command.Parameters.AddRange(tagParameters.ToArray());

            parameter = new SqlParameter("@reportEnd", SqlDbType.DateTime2);
            parameter.Value = end;
            command.Parameters.Add(parameter);

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        private static SqlCommand GetGraphDataCommand(SqlConnection connection, DateTime start, DateTime end, string tagList, int interval)
        {
            List<SqlParameter> tagParameters;
            tagList = BuildTagListParameters(tagList, out tagParameters);

            SqlCommand command;

            //Build command object
            command = new SqlCommand(string.Concat(@"SELECT DATEADD(minute, (Datediff(minute, '20000101', vwChannelData.Timestamp) / ((@interval * 60) / 60)) * ((@interval * 60) / 60), '20000101') AS Timestamp, 
                    vwChannelData.SourceId, vwChannelData.SourceTag, vwChannelData.ChannelId, vwChannelData.ChannelTag, (AVG(vwChannelData.DeltaValue)) AS DeltaValue 
                    FROM vwChannelData
                    INNER JOIN vwChannelList ON vwChannelData.SourceId = vwChannelList.SourceId AND vwChannelData.ChannelId = vwChannelList.ChannelId
                    AND (vwChannelData.Timestamp >= @reportStart) AND (vwChannelData.Timestamp <= @reportEnd) 
                    AND ((vwChannelList.MeterGroupEnergy = 0) AND (vwChannelList.MeterGroupHCS = 0) 
		                    AND (vwChannelList.MeterGroupEEC = 0)                       
		                    AND (vwChannelList.MeterGroupDemandMinAvgMax = 0 OR vwChannelList.ChannelType = 6)
		                    AND (vwChannelList.MeterGroupEventLog = 0 OR vwChannelList.MeterGroupEventLog IS NULL) 
		                    OR vwChannelList.MeterGroupPQDIF = 1)" + @"
                    WHERE (vwChannelData.SourceTag IN (", tagList, @")) 
                    GROUP BY  
                    vwChannelData.SourceId, vwChannelData.SourceTag, vwChannelData.ChannelId, vwChannelData.ChannelTag, 
                    DATEADD(minute, (Datediff(minute, '20000101', vwChannelData.Timestamp) / ((@interval * 60) / 60)) * ((@interval * 60) / 60), '20000101')
                    ORDER BY SourceID, ChannelId, Timestamp ASC"), connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            //Add parameters
            SqlParameter parameter;

            // Parameters are bound by name, so adding them in a different order from the other
            // builders has no effect.
            command.Parameters.AddRange(tagParameters.ToArray());

            // DetermineInterval returns at least 1, so the division in the bucket expression never
            // receives zero.
            parameter = new SqlParameter("@interval", SqlDbType.Int);
            parameter.Value = interval;
            command.Parameters.Add(parameter);

            parameter = new SqlParameter("@reportStart", SqlDbType.DateTime2);
            parameter.Value = start;
            command.Parameters.Add(parameter);

            parameter = new SqlParameter("@reportEnd", SqlDbType.DateTime2);
            parameter.Value = end;
            command.Parameters.Add(parameter);

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Builds load-profile tables: ChannelData from the channel list, with no time filter, and
        /// GraphData from raw readings in the inclusive window. When readings exist, they are
        /// optionally bucketed and each channel row gets MinValue, MaxValue and AvgValue.
        /// Per-HoldType TOTALS rows are then appended to both tables, and ChannelData is sorted.
        /// Returns null with the message on failure.
        /// </summary>
        public static DataSet LoadProfileData(DateTime start, DateTime end, string tagList, bool compressData, out string errorMesg)
        {

            DataSet data = new DataSet();

            try
            {
                using (DraraLixDbContext context = new DraraLixDbContext())
                {
                    using (SqlConnection connection = new SqlConnection(context.Database.Connection.ConnectionString))
                    {
                        SqlCommand command;
                        SqlDataAdapter adapter;
                        DataTable tempTable;
                        DataTable tempTable2;

                        //Open database connection
                        connection.Open();
                        if ((connection.State == ConnectionState.Open) | (connection.State == ConnectionState.Connecting))
                        {

                            command = GetLoadProfileChannelsCommand(connection, tagList);
                            adapter = new SqlDataAdapter(command);
                            tempTable = new DataTable("ChannelData");
                            int result = adapter.Fill(tempTable);
                            command.Dispose();
                            adapter.Dispose();

                            command = GetLoadProfileDataCommand(connection, start, end, tagList);

                            adapter = new SqlDataAdapter(command);
                            tempTable2 = new DataTable("GraphData");
                            result = adapter.Fill(tempTable2);

                            // With no readings, statistics and totals are skipped;
                            // CompressLoadProfileData also needs at least one row, since Min and
                            // Max over an empty column give no date.
                            if (tempTable2.AsEnumerable().Count() > 0)
                            {
                                if (compressData)
                                {
                                    // The compressed table replaces the raw one and is also named
                                    // GraphData, so later steps and the DataSet see the same name.
                                    tempTable2 = CompressLoadProfileData(tempTable2);
                                }

                                // Order matters. Statistics run before any totals exist. Totals
                                // then compute their own statistics. Sorting runs last, so TOTALS
                                // channel rows (SourceId 99999) follow real channels with lower
                                // SourceIds within each HoldType.
                                CalculateMinMaxAvg(ref tempTable, ref tempTable2);
                                CalculateLoadProfileTotals(ref tempTable, ref tempTable2);
                            }

                            tempTable = SortChannelDataForLoadProfile(tempTable);

                            // Both tables are added even when the window held no readings, so a
                            // successful call always carries ChannelData and GraphData.
                            data.Tables.Add(tempTable);
                            data.Tables.Add(tempTable2);

                        }

                        connection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                errorMesg = ex.Message;
                return null;
            }

            //Everything OK
            errorMesg = "";

            //Return the dataset
            return data;
        }
        /// <summary>
        /// Same channel filter as GetSelectedChannelsDataCommand, bound only to the tag parameters;
        /// the channel list is not restricted by time.
        /// </summary>
        private static SqlCommand GetLoadProfileChannelsCommand(SqlConnection connection, string tagList)
        {
            List<SqlParameter> tagParameters;
            tagList = BuildTagListParameters(tagList, out tagParameters);

            SqlCommand command;

            //Build command object
            command = new SqlCommand(string.Concat(@"SELECT * FROM vwChannelList WHERE vwChannelList.SourceTag IN (", tagList, @") AND ((vwChannelList.MeterGroupEnergy = 0) 
                    AND (vwChannelList.MeterGroupHCS = 0) AND (vwChannelList.MeterGroupEEC = 0) 
                    AND (vwChannelList.MeterGroupDemandMinAvgMax = 0 OR vwChannelList.ChannelType = 6) AND (vwChannelList.MeterGroupEventLog = 0 OR vwChannelList.MeterGroupEventLog IS NULL) 
                    OR vwChannelList.MeterGroupPQDIF = 1)"), connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            command.Parameters.AddRange(tagParameters.ToArray());

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Returns every column of the raw readings for the tags in the inclusive window, using the
        /// same precedence-driven filter (non-energy channels, or any PQDIF channel). Later
        /// in-memory steps read SourceTag, ChannelTag, HoldType, IsDemand, UnitOfMeasure, SourceId,
        /// ChannelId, Timestamp and DeltaValue, the last through Field&lt;double&gt;. The view must
        /// therefore supply these columns with matching types.
        /// </summary>
        private static SqlCommand GetLoadProfileDataCommand(SqlConnection connection, DateTime start, DateTime end, string tagList)
        {
            List<SqlParameter> tagParameters;
            tagList = BuildTagListParameters(tagList, out tagParameters);

            SqlCommand command;

            //Build command object
            command = new SqlCommand(string.Concat(@"SELECT * FROM  vwAllMeterChannelData WHERE (vwAllMeterChannelData.Timestamp >= @reportStart) AND  
                (vwAllMeterChannelData.Timestamp <= @reportEnd) AND (vwAllMeterChannelData.SourceTag IN (", tagList, @")) 
                AND ((vwAllMeterChannelData.MeterGroupEnergy = 0) AND (vwAllMeterChannelData.MeterGroupHCS = 0) AND (vwAllMeterChannelData.MeterGroupEEC = 0) 
		                 AND (vwAllMeterChannelData.MeterGroupDemandMinAvgMax = 0 OR vwAllMeterChannelData.ChannelType = 6) AND (vwAllMeterChannelData.MeterGroupEventLog = 0 OR vwAllMeterChannelData.MeterGroupEventLog IS NULL) 
		                 OR vwAllMeterChannelData.MeterGroupPQDIF = 1)"), connection);

            //Set command type to text
            command.CommandType = CommandType.Text;

            //Add parameters
            SqlParameter parameter;

            parameter = new SqlParameter("@reportStart", SqlDbType.DateTime2);
            parameter.Value = start;
            command.Parameters.Add(parameter);

            parameter = new SqlParameter("@reportEnd", SqlDbType.DateTime2);
            parameter.Value = end;
            command.Parameters.Add(parameter);

            command.Parameters.AddRange(tagParameters.ToArray());

            //Set command timeout
            command.CommandTimeout = Properties.Settings.Default.CommandTimeout;
            return command;

        }
        /// <summary>
        /// Chooses the bucket width from the span between the earliest and latest reading, not the
        /// requested range: over 14 days 24 hours, over 7 days 6 hours, over 4 days 3 hours, over 1
        /// day 1 hour, otherwise 15 minutes. Readings spanning 10 days go into 6-hour buckets. The
        /// table must have at least one row, or Compute yields DBNull and the conversion throws.
        /// </summary>
        private static DataTable CompressLoadProfileData(DataTable tempTable)
        {

            DateTime start;
            DateTime end;
            TimeSpan duration;

            start = Convert.ToDateTime(tempTable.Compute("Min(Timestamp)", string.Empty));
            end = Convert.ToDateTime(tempTable.Compute("Max(Timestamp)", string.Empty));

            duration = end.Subtract(start);

            if ((duration).TotalDays > 14)
            {
                return CompressLoadProfileDataToHours(tempTable.AsEnumerable(), 24);
            }
            else if ((duration).TotalDays > 7)
            {
                return CompressLoadProfileDataToHours(tempTable.AsEnumerable(), 6);
            }
            else if ((duration).TotalDays > 4)
            {
                return CompressLoadProfileDataToHours(tempTable.AsEnumerable(), 3);
            }
            else if ((duration).TotalDays > 1)
            {
                return CompressLoadProfileDataToHours(tempTable.AsEnumerable(), 1);
            }
            else
            {
                return CompressLoadProfileDataToMinutes(tempTable.AsEnumerable(), 15);
            }


        }


        #endregion

        #region " Private Methods "

        /// <summary>
        /// Returns a new table ordered by HoldType, then SourceId; null or empty input is returned
        /// unchanged. Field&lt;int&gt; throws if either column holds DBNull.
        /// </summary>
        private static DataTable SortChannelDataForLoadProfile(DataTable channelData)
        {
            DataTable sortedTable = null;

            if (channelData == null || channelData.Rows.Count == 0)
                return channelData;

            sortedTable = channelData.AsEnumerable()
                .OrderBy(r => r.Field<int>("HoldType"))
                .ThenBy(r => r.Field<int>("SourceId"))
                .CopyToDataTable();

            // CopyToDataTable builds a fresh table, so the name is set explicitly for lookups of
            // ChannelData by name.
            sortedTable.TableName = "ChannelData";

            return sortedTable;

        }
        /// <summary>
        /// Buckets readings per series (one SourceTag, ChannelTag and HoldType) into fixed hour
        /// intervals ending at multiples of interval from midnight. Demand rows are summed per
        /// bucket. For other rows, the first reading in a bucket stores the average of all that
        /// series' readings in the window (bucket end minus interval, bucket end], and later
        /// readings in that bucket add nothing.
        /// </summary>
        private static DataTable CompressLoadProfileDataToHours(EnumerableRowCollection<DataRow> dataRows, int interval)
        {
            DataTable dataTable;
            IEnumerable<string> tags;
            string[] tagParts;

            // Series keys are joined with ';' and split again below; a tag containing ';' splits
            // into more than three parts, and its series is skipped.
            tags = dataRows.Select(row => row.Field<string>("SourceTag") + ";" + row.Field<string>("ChannelTag") + ";" + row.Field<int>("HoldType")).Distinct();
            dataTable = CreateGraphDataTableStructure(true);

            foreach (string s in tags)
            {
                tagParts = s.Split(';');

                if (tagParts.Count() == 3)
                {
                    string sourceTag = tagParts[0];
                    string channelTag = tagParts[1];
                    int channelType;
                    if (int.TryParse(tagParts[2], out channelType))
                    {
                        IEnumerator<DataRow> rows = dataRows.Where(r => r.Field<string>("SourceTag") == sourceTag
                                && r.Field<string>("ChannelTag") == channelTag
                                && r.Field<int>("HoldType") == channelType).OrderBy(r => r.Field<DateTime>("Timestamp")).GetEnumerator();

                        while (rows.MoveNext())
                        {

                            DataRow currentRow = rows.Current;

                            DateTime newDate = currentRow.Field<DateTime>("Timestamp");
                            newDate = newDate.Date;
                            TimeSpan ts = currentRow.Field<DateTime>("Timestamp").TimeOfDay;
                            // The bucket end is the time of day rounded up to a multiple of
                            // interval hours. With interval 6, 07:30 gives ceil(7.5 / 6) = 2, so
                            // 12:00; exactly 06:00 stays 06:00. Midnight stays on its own date,
                            // and 23:30 with interval 24 rolls to the next midnight.
                            newDate = newDate.AddHours((Math.Ceiling(ts.TotalHours / interval) * interval));

                            // Looks for an existing output row for this bucket and series. The
                            // table's primary key (ChannelTag, Timestamp, SourceTag, HoldType)
                            // would reject a second Rows.Add with the same key, so this check
                            // keeps one row per bucket.
                            DataRow[] results = dataTable.Select($@"Timestamp = #{newDate.ToString("yyyy-MM-dd HH:mm:ss.fffffff")}# 
                        AND SourceTag = '{sourceTag}' 
                        AND ChannelTag = '{channelTag}' 
                        AND HoldType = {channelType}");

                            if (results.Any())
                            {
                                // Demand readings accumulate: readings of 2 and 3 at 06:15 and
                                // 06:45 with a 1-hour interval end as one 07:00 row holding 5.
                                if ((currentRow.Field<bool>("IsDemand")))
                                {
                                    results[0]["DeltaValue"] = results[0].Field<double>("DeltaValue") +
                                                                   currentRow.Field<double>("DeltaValue");

                                }
                            }
                            else
                            {
                                if ((currentRow.Field<bool>("IsDemand")))
                                {
                                    DataRow newRow = dataTable.NewRow();
                                    CopyGraphDataRow(currentRow, ref newRow, newDate, currentRow.Field<double>("DeltaValue"));
                                    dataTable.Rows.Add(newRow);

                                }
                                else
                                {
                                    // The first non-demand reading of a bucket averages the whole
                                    // window at once, so later readings in that bucket find the
                                    // row present and change nothing.
                                    double value;
                                    value = dataRows.Where(f => f.Field<string>("SourceTag") == sourceTag
                                            && f.Field<string>("ChannelTag") == channelTag
                                            && f.Field<int>("HoldType") == channelType
                                            && f.Field<DateTime>("Timestamp") > newDate.AddHours(-interval)
                                            && f.Field<DateTime>("Timestamp") <= newDate)
                                        .Average(f => f.Field<double>("DeltaValue"));


                                    DataRow newRow = dataTable.NewRow();
                                    CopyGraphDataRow(currentRow, ref newRow, newDate, value);
                                    dataTable.Rows.Add(newRow);
                                }
                            }
                        }


                    }
                }

            }

            return dataTable;
        }

        /// <summary>
        /// Minute-based counterpart of CompressLoadProfileDataToHours, with the same grouping,
        /// summing and averaging; bucket ends are multiples of interval minutes from midnight.
        /// </summary>
        private static DataTable CompressLoadProfileDataToMinutes(EnumerableRowCollection<DataRow> dataRows, int interval)
        {

            IEnumerable<string> tags;
            DataTable dataTable;
            string[] tagParts;

            tags = dataRows.Select(row => row.Field<string>("SourceTag") + ";" + row.Field<string>("ChannelTag") + ";" + row.Field<int>("HoldType")).Distinct();
            dataTable = CreateGraphDataTableStructure(true);

            foreach (string s in tags)
            {
                tagParts = s.Split(';');
                if (tagParts.Count() == 3)
                {
                    string sourceTag = tagParts[0];
                    string channelTag = tagParts[1];
                    int channelType;
                    if (int.TryParse(tagParts[2], out channelType))
                    {
                        IEnumerator<DataRow> rows = dataRows.Where(r => r.Field<string>("SourceTag") == sourceTag
                                && r.Field<string>("ChannelTag") == channelTag
                                && r.Field<int>("HoldType") == channelType).OrderBy(r => r.Field<DateTime>("Timestamp")).GetEnumerator();

                        while (rows.MoveNext())
                        {

                            DataRow currentRow = rows.Current;

                            DateTime newDate = currentRow.Field<DateTime>("Timestamp");
                            newDate = newDate.Date;
                            TimeSpan ts = currentRow.Field<DateTime>("Timestamp").TimeOfDay;
                            // With interval 15, 10:07 is 607 minutes; 607 / 15 rounds up to 41,
                            // and 41 × 15 = 615 minutes, so the reading lands in the 10:15 bucket.
                            // A reading at exactly 10:15 stays in 10:15.
                            newDate = newDate.AddMinutes((Math.Ceiling(ts.TotalMinutes / interval)*interval));

                            string query = $@"Timestamp = #{newDate:yyyy-MM-dd HH:mm:ss.fffffff}# 
                        AND SourceTag = '{sourceTag}' 
                        AND ChannelTag = '{channelTag}' 
                        AND HoldType = {channelType}";

                            DataRow[] results = dataTable.Select(query);
                            if (results.Any())
                            {
                                if (currentRow.Field<bool>("IsDemand"))
                                {
                                    results[0]["DeltaValue"] = results[0].Field<double>("DeltaValue") +
                                                                   currentRow.Field<double>("DeltaValue");

                                }
                            }
                            else
                            {
                                if (currentRow.Field<bool>("IsDemand"))
                                {
                                    DataRow newRow = dataTable.NewRow();
                                    CopyGraphDataRow(currentRow, ref newRow, newDate, currentRow.Field<double>("DeltaValue"));
                                    dataTable.Rows.Add(newRow);

                                }
                                else
                                {
                                    double value;
                                    // The averaging window (bucket end minus interval, bucket end]
                                    // matches how readings are assigned to buckets, so the 10:15
                                    // bucket averages readings after 10:00 up to and including
                                    // 10:15.
                                    value = dataRows.Where(f => f.Field<string>("SourceTag") == sourceTag
                                            && f.Field<string>("ChannelTag") == channelTag
                                            && f.Field<int>("HoldType") == channelType
                                            && f.Field<DateTime>("Timestamp") > newDate.AddMinutes(-interval)
                                            && f.Field<DateTime>("Timestamp") <= newDate)
                                        .Average(f => f.Field<double>("DeltaValue"));


                                    DataRow newRow = dataTable.NewRow();
                                    CopyGraphDataRow(currentRow, ref newRow, newDate, value);
                                    dataTable.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                }
            }

            return dataTable;
        }
        /// <summary>
        /// For each channel row, takes the graph rows with the same SourceId and ChannelId whose
        /// HoldType is the channel's HoldType or that plus one. It writes their minimum, maximum
        /// and average DeltaValue to MinValue, MaxValue and AvgValue. In C#, | binds tighter than
        /// &amp;&amp;, so a channel with HoldType 2 gathers rows of HoldType 2 and 3. Channel rows
        /// without matching graph rows keep their values.
        /// </summary>
        private static void CalculateMinMaxAvg(ref DataTable channelData, ref DataTable graphData)
        {
            IEnumerable<DataRow> temp;
            EnumerableRowCollection<DataRow> data;
            DataRow row;
            double minValue, maxValue, avgValue;

            data = graphData.AsEnumerable();
            IEnumerator rows = channelData.Rows.GetEnumerator();

            while (rows.MoveNext())
            {
                row = (DataRow)rows.Current;

                temp = data.Where(r => r.Field<int>("SourceId") == row.Field<int>("SourceId")
                                    && r.Field<int>("ChannelId") == row.Field<int>("ChannelId")
                                    && r.Field<int>("HoldType") == row.Field<int>("HoldType") | r.Field<int>("HoldType") == row.Field<int>("HoldType") + 1);

                if (temp.Any())
                {
                    minValue = temp.Min(v => v.Field<double>("DeltaValue"));
                    maxValue = temp.Max(v => v.Field<double>("DeltaValue"));
                    avgValue = temp.Average(v => v.Field<double>("DeltaValue"));

                    row["MinValue"] = minValue;
                    row["MaxValue"] = maxValue;
                    row["AvgValue"] = avgValue;
                }

            }


        }
        /// <summary>
        /// Adds one TOTALS series per HoldType. For every distinct timestamp of that HoldType, it
        /// sums DeltaValue across all series at exactly that timestamp and appends the sum to
        /// graphData. It then appends a matching channel row whose MinValue, MaxValue and AvgValue
        /// are taken over those new total rows.
        /// </summary>
        private static void CalculateLoadProfileTotals(ref DataTable channelData, ref DataTable graphData)
        {
            EnumerableRowCollection<DataRow> data;
            int[] holds;
            int h;
            string unitOfMeasure;
            List<DateTime> holdsTimes;
            DateTime t;
            double totalValue;
            DataRow totalsRow;
            double minValue;
            double maxValue;
            double avgValue;
            DataRow newRow;

            data = graphData.AsEnumerable();

            // holds and holdsTimes are materialised before rows are added, so appending totals
            // does not disturb the loops. data stays a live view of graphData, so later queries
            // see totals already appended.
            holds = data.Select(row => row.Field<int>("HoldType")).Distinct().ToArray();

            foreach (int holdType_loopVariable in holds)
            {
                h = holdType_loopVariable;
                unitOfMeasure = "NA";
                holdsTimes = data.Where(row => row.Field<int>("HoldType") == h).Select(row => row.Field<DateTime>("Timestamp")).Distinct().ToList();

                foreach (DateTime t_loopVariable in holdsTimes)
                {
                    t = t_loopVariable;
                    
                    // Timestamps are distinct within a HoldType, so a sum never picks up a totals
                    // row appended for an earlier timestamp; readings add up only when their
                    // timestamps are exactly equal.
                    totalValue = data.Where(v => v.Field<DateTime>("Timestamp") == t && v.Field<int>("HoldType") == h).Sum(v => v.Field<double>("DeltaValue"));

                    totalsRow = graphData.NewRow();
                    totalsRow["Timestamp"] = t;
                    totalsRow["SourceId"] = 99999;
                    totalsRow["SourceTag"] = string.Format("TOTALS{0}", 99999);
                    // ChannelId 99000 + h keeps totals of different HoldTypes apart; HoldType 3
                    // gives 99003.
                    totalsRow["ChannelId"] = 99000 + h;
                    // The format uses only its second argument, padded to two digits, so HoldType
                    // 3 gives Total-H03; the 99999 argument is ignored by the format.
                    totalsRow["ChannelTag"] = string.Format("Total-H{1:00}", 99999, h);
                    totalsRow["HoldType"] = h;
                    totalsRow["UnitOfMeasure"] = unitOfMeasure;
                    totalsRow["IsDemand"] = false;
                    totalsRow["DeltaValue"] = totalValue;


                    graphData.Rows.Add(totalsRow);

                }

                // These queries read graphData live, so they cover the totals rows just appended
                // for h. At least one exists, because h came from a reading, so Min, Max and
                // Average never see an empty sequence.
                minValue = data.Where(v => v.Field<int>("SourceId") == 99999 & v.Field<int>("HoldType") == h).Min(v => v.Field<double>("DeltaValue"));
                maxValue = data.Where(v => v.Field<int>("SourceId") == 99999 & v.Field<int>("HoldType") == h).Max(v => v.Field<double>("DeltaValue"));
                avgValue = data.Where(v => v.Field<int>("SourceId") == 99999 & v.Field<int>("HoldType") == h).Average(v => v.Field<double>("DeltaValue"));

                // The channel row sets SourceTagRevised, ChannelTagRevised, SourceDescription, Tag
                // and AvgValue, so the channel table must have these columns or the assignment
                // throws.
                newRow = channelData.NewRow();
                newRow["SourceId"] = 99999;
                newRow["SourceTag"] = string.Format("TOTALS{0}", 99999);
                newRow["SourceTagRevised"] = string.Format("TOTALS{0}", 99999);
                newRow["ChannelId"] = 99000 + h;
                newRow["ChannelTag"] = string.Format("Total-H{1:00}", 99999, h);
                newRow["ChannelTagRevised"] = string.Format("Total-H{1:00}", 99999, h);
                newRow["HoldType"] = h;
                newRow["MaxValue"] = maxValue;
                newRow["MinValue"] = minValue;
                newRow["UnitOfMeasure"] = unitOfMeasure;
                newRow["SourceDescription"] = "Totals";
                newRow["IsDemand"] = true;
                newRow["AvgValue"] = avgValue;
                newRow["Tag"] = "TOTALS";
                channelData.Rows.Add(newRow);
            }



        }
        /// <summary>
        /// Creates the empty GraphData schema for compressed output. Both callers pass true, which
        /// adds HoldType and widens the primary key from (ChannelTag, Timestamp) to (ChannelTag,
        /// Timestamp, SourceTag, HoldType). The key makes a second row for the same series and
        /// bucket fail on insert.
        /// </summary>
        private static DataTable CreateGraphDataTableStructure(bool loadProfileStructure)
        {
            DataTable graphDataStructure;
            DataColumn[] primaryKeyColumns;
            DataTable result;

            graphDataStructure = new DataTable();
            graphDataStructure.TableName = "GraphData";
            graphDataStructure.Locale = CultureInfo.InvariantCulture;
            result = graphDataStructure;

            primaryKeyColumns = new DataColumn[2];

            graphDataStructure.Columns.Add("Timestamp", typeof(DateTime));
            graphDataStructure.Columns.Add("SourceId", typeof(int));
            graphDataStructure.Columns.Add("SourceTag", typeof(string));
            graphDataStructure.Columns.Add("ChannelId", typeof(int));
            graphDataStructure.Columns.Add("ChannelTag", typeof(string));

            if (loadProfileStructure)
            {
                graphDataStructure.Columns.Add("HoldType", typeof(int));
            }

            graphDataStructure.Columns.Add("UnitOfMeasure", typeof(string));
            graphDataStructure.Columns.Add("IsDemand", typeof(bool));
            graphDataStructure.Columns.Add("DeltaValue", typeof(double));

            primaryKeyColumns[0] = graphDataStructure.Columns["ChannelTag"];
            primaryKeyColumns[1] = graphDataStructure.Columns["Timestamp"];
            if (loadProfileStructure)
            {
                primaryKeyColumns = new DataColumn[] { primaryKeyColumns[0], primaryKeyColumns[1], graphDataStructure.Columns["SourceTag"], graphDataStructure.Columns["HoldType"] };
            }
            graphDataStructure.PrimaryKey = primaryKeyColumns;

            return result;
        }
        /// <summary>
        /// Fills targetRow from sourceRow's identifying columns, but takes Timestamp and DeltaValue
        /// from the arguments, so a bucket row carries the bucket end and the summed or averaged
        /// value. HoldType is copied only when the target table has that column.
        /// </summary>
        private static void CopyGraphDataRow(DataRow sourceRow, ref DataRow targetRow, DateTime timestamp, double value)
        {
            targetRow["Timestamp"] = timestamp;
            targetRow["SourceId"] = sourceRow.Field<int>("SourceId");
            targetRow["SourceTag"] = sourceRow.Field<string>("SourceTag");
            targetRow["ChannelId"] = sourceRow.Field<int>("ChannelId");
            targetRow["ChannelTag"] = sourceRow.Field<string>("ChannelTag");
            if ((targetRow.Table.Columns.Contains("HoldType")))
            {
                targetRow["HoldType"] = sourceRow.Field<int>("HoldType");
            }
            targetRow["UnitOfMeasure"] = sourceRow.Field<string>("UnitOfMeasure");
            targetRow["IsDemand"] = sourceRow.Field<bool>("IsDemand");
            targetRow["DeltaValue"] = value;
        }

        private static string BuildTagListParameters(string tagList, out List<SqlParameter> tagParameters)
        {
            List<string> tags = new List<string>();
            StringBuilder current = new StringBuilder();
            bool inQuotes = false;
            string text = tagList ?? string.Empty;

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (inQuotes)
                {
                    // Inside quotes, a lone quote closes the text, while two quotes in a row
                    // append one quote and skip the second.
                    if (c != '\'')
                        current.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '\'')
                        current.Append(text[++i]);
                    else
                        inQuotes = false;
                }
                else if (c == '\'')
                    inQuotes = true;
                else if (c == ',')
                {
                    // A comma outside quotes ends the current tag even if it is empty, so A,,B
                    // gives three tags with an empty middle one.
                    tags.Add(current.ToString());
                    current.Clear();
                }
                else if (!char.IsWhiteSpace(c) && !(char.ToUpperInvariant(c) == 'N' && i + 1 < text.Length && text[i + 1] == '\''))
                    current.Append(c);
            }
            // The last tag is added only when the input has non-whitespace text. Null, empty or
            // blank input yields no parameters and an empty string, while a trailing comma, as in
            // A, adds an empty final tag.
            if (text.Trim().Length > 0)
                tags.Add(current.ToString());

            tagParameters = new List<SqlParameter>();
            for (int i = 0; i < tags.Count; i++)
            {
                // No size is given, so SqlClient infers the NVarChar length from each value.
                SqlParameter parameter = new SqlParameter("@tag" + i, SqlDbType.NVarChar);
                parameter.Value = tags[i];
                tagParameters.Add(parameter);
            }
            return string.Join(", ", tagParameters.Select(p => p.ParameterName));
        }

        /// <summary>
        /// Maps the requested range to a bucket width in minutes for GetGraphDataCommand: over 40
        /// days 1440, over 20 days 720, over 10 days 360, over 48 hours 15, over 24 hours 5, else
        /// 1. A range between 2 and 10 days therefore uses 15-minute buckets, and an end before the
        /// start falls through to 1.
        /// </summary>
        private static int DetermineInterval(DateTime startDate, DateTime endDate)
        {

            TimeSpan duration;
            duration = endDate.Subtract(startDate);

            if (duration.TotalDays > 40)
            {
                return 1440;

            }

            if (duration.TotalDays > 20)
            {
                return 720;
            }

            if (duration.TotalDays > 10)
            {
                return 360;
            }

            if (duration.TotalHours > 48)
            {
                return 15;
            }

            if (duration.TotalHours > 24)
            {
                return 5;
            }

            return 1;

        }
        #endregion
    }
}
