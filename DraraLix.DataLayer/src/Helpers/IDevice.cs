/*
 * Contract for a device's connection settings, with settable address, port, credential and
 * grouping members and a set of read-only members. Nothing in the interface ties the two sets
 * together.
 */
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.DataLayer.Helpers
{
    public interface IDevice
    {
        int Id { get; set; }
        string Brand { get; set; }
        string Model { get; set; }
        string Tag { get; set; }
        Group Group { get; set; }
        /// <summary>
        /// Held as a nullable int rather than the ByteOrder enum, so null means unset and 0 to 3
        /// match that enum by cast.
        /// </summary>
        int? ByteOrder { get; set; }
        string Hostname { get; set; }
        int? DeviceAddress { get; set; }        
        string OpcServerName { get; set; }
        SerialPort SerialPort { get; set; }
        int? PortNumber { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string WebUrl { get; set; }
        // Read by the sources module's connection tests (008).
        string DeviceType { get; }
        string IpAddress { get; }
        int? TcpIpPort { get; }
        int? UnitId { get; }
        SerialPort Port { get; }
        string CentralSystemGroup { get; }
    }
}
