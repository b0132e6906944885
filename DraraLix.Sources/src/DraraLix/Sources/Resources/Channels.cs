// Texts of the source wizard's steps and messages, in their plainest English form.
namespace DraraLix.Sources
{
    /// <summary>
    /// Fixed English texts, like the global Resources, with no lookup by culture.
    /// </summary>
    public static class Channels
    {
        public static string CheckingSerialPorts { get { return "Checking the serial ports failed."; } }
        public static string ConnectionFailed { get { return "The connection failed."; } }
        public static string ConnectionOk { get { return "The connection is OK."; } }
        /// <summary>
        /// Takes the device file name as its one format argument.
        /// </summary>
        public static string DeviceFileError { get { return "The device file {0} cannot be read."; } }
        public static string DeviceNotLicensed { get { return "This device is not covered by the licence."; } }
        public static string IncorrectHostname { get { return "The host name is not correct."; } }
        public static string IncorrectModel { get { return "The device model is not correct."; } }
        public static string IncorrectUnitId { get { return "The unit id is not correct."; } }
        public static string NameAlreadyExists { get { return "The name already exists."; } }
        public static string NameisEmpty { get { return "The name is empty."; } }
        /// <summary>
        /// The three AlreadyExist texts cover different keys: OPC server, serial port with address,
        /// and host.
        /// </summary>
        public static string OpcSourceAlreadyExist { get { return "A source for this OPC server already exists."; } }
        public static string SerialSourceAlreadyExist { get { return "A source on this serial port and address already exists."; } }
        public static string SourceAlreadyExist { get { return "A source for this host already exists."; } }
        /// <summary>
        /// A single word, so it suits a caption rather than a message.
        /// </summary>
        public static string Warning { get { return "Warning"; } }
    }
}
