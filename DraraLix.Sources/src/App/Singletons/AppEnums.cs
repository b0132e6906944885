namespace App.Singletons
{
    /// <summary>Icons of the client's log entries.</summary>
    internal static class AppEnums
    {
        internal enum LoggingIconSource
        {
            Opc_Icon
        }

        /// <summary>The pack path of the icon an OPC log entry shows.</summary>
        internal static string GetOpcLoggingIcon(this LoggingIconSource source)
        {
            return "/DraraLix.Sources;component/Resources/" + source + ".png";
        }
    }
}
