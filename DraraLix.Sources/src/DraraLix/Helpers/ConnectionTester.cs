using System;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Helpers
{
    /// <summary>
    /// The connection tests of a source that DeviceIdentification does not make: a database source
    /// (SQL Server at the source's host, with its user name and password) and a host that only
    /// answers a ping.
    /// </summary>
    public static class ConnectionTester
    {
        public static TestConnectionResult TestSql(Source source, IEventAggregator ag)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = source.Hostname, ConnectTimeout = 5 };
            if (string.IsNullOrEmpty(source.Username))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = source.Username;
                builder.Password = source.Password;
            }
            try
            {
                using (var connection = new SqlConnection(builder.ConnectionString))
                {
                    connection.Open();
                }
                return TestConnectionResult.Ok;
            }
            catch (Exception)
            {
                return TestConnectionResult.Failed;
            }
        }

        public static TestConnectionResult TestPing(Source source)
        {
            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(source.Hostname, 2000).Status == IPStatus.Success
                        ? TestConnectionResult.Ok
                        : TestConnectionResult.IncorrectHostname;
                }
            }
            catch (Exception)
            {
                return TestConnectionResult.IncorrectHostname;
            }
        }
    }
}
