// The client's shared texts of the sources module (its global resources), in their plainest English form.
namespace DraraLix.Resources.Global
{
    /// <summary>
    /// Every text here is a fixed English string with no resource lookup, so it is the same
    /// whatever the current UI culture is.
    /// </summary>
    public static class Resources
    {
        public static string ButtonExportText { get { return "Export"; } }
        public static string ButtonGraphPropertiesText { get { return "Graph properties"; } }
        public static string ButtonGraphText { get { return "Graph"; } }
        public static string ButtonInterruptionText { get { return "Interruption"; } }
        public static string ButtonLineOrBar { get { return "Line or bar"; } }
        public static string ButtonMapText { get { return "Map"; } }
        public static string ButtonSwellText { get { return "Swell"; } }
        /// <summary>
        /// The CannotX texts are full sentences ending in a period, so they stand alone and are not
        /// meant to be joined to other text.
        /// </summary>
        public static string CannotAddChannel { get { return "Cannot add channel."; } }
        public static string CannotAddChannels { get { return "Cannot add channels."; } }
        public static string CannotAddDevice { get { return "Cannot add device."; } }
        public static string CannotAddGroup { get { return "Cannot add group."; } }
        public static string CannotAddLink { get { return "Cannot add link."; } }
        public static string CannotCancel { get { return "Cannot cancel."; } }
        public static string CannotChangeSelectedAlarm { get { return "Cannot change selected alarm."; } }
        public static string CannotChangeSelectedChannel { get { return "Cannot change selected channel."; } }
        public static string CannotChangeSelectedLink { get { return "Cannot change selected link."; } }
        public static string CannotClose { get { return "Cannot close."; } }
        public static string CannotEditChannel { get { return "Cannot edit channel."; } }
        public static string CannotFindTreeItem { get { return "Cannot find tree item."; } }
        public static string CannotLoadData { get { return "Cannot load data."; } }
        public static string CannotLoadSettings { get { return "Cannot load settings."; } }
        /// <summary>
        /// Keeps the lower-case "smartcontrol" as the name is spelled here.
        /// </summary>
        public static string CannotReadSmartcontrolItems { get { return "Cannot read smartcontrol items."; } }
        public static string CannotSave { get { return "Cannot save."; } }
        public static string CannotSelectExpandSearchTreeItems { get { return "Cannot select expand search tree items."; } }
        public static string CannotSelectGroup { get { return "Cannot select group."; } }
        public static string CannotSelectSource { get { return "Cannot select source."; } }
        public static string DbOperations { get { return "Database operations"; } }
        public static string Delete { get { return "Delete"; } }
        public static string DeleteAlarmFromTree { get { return "Delete this alarm?"; } }
        public static string DeleteChannelFromGroup { get { return "Delete this channel?"; } }
        public static string DeleteGroupFromTree { get { return "Delete this group?"; } }
        public static string DeleteLinkQuestion { get { return "Delete this link?"; } }
        /// <summary>
        /// Asks whether to hide the group, not delete it, although the name says Delete.
        /// </summary>
        public static string DeleteRedGroupQuestion { get { return "Hide this group?"; } }
        public static string DeleteSourceFromTree { get { return "Delete this source?"; } }
        /// <summary>
        /// States the rule for deletion: only a group with no sub-groups and no sources can go.
        /// </summary>
        public static string DisableDeletingGroup { get { return "A group with sub-groups or sources cannot be deleted."; } }
        /// <summary>
        /// The text is "Sources", not a phrase about editing settings, so it reads as a caption.
        /// </summary>
        public static string EditSettings { get { return "Sources"; } }
        public static string ErrorDuringConnectionTest { get { return "Error during the connection test."; } }
        public static string ExportSymbols { get { return "Export symbols"; } }
        public static string GroupAlreadyExists { get { return "The group already exists."; } }
        public static string Grouping { get { return "Grouping"; } }
        /// <summary>
        /// Holds one placeholder and must go through string.Format with the host name, e.g. "The
        /// host srv1 cannot be reached."; shown as it is, the braces appear literally.
        /// </summary>
        public static string HostNotReachable { get { return "The host {0} cannot be reached."; } }
        public static string Information { get { return "Information"; } }
        public static string InterferingTag { get { return "The tag is already used by another channel."; } }
        public static string ModbusBitNumberAbbreviation { get { return "Bit"; } }
        /// <summary>
        /// Phrased as a yes/no question, so it suits a dialog with yes and no answers.
        /// </summary>
        public static string ModelContainsChanges { get { return "There are unsaved changes. Save them?"; } }
        public static string ModelSaved { get { return "Saved"; } }
        public static string ModelSaving { get { return "Saving..."; } }
        public static string NewLink { get { return "New link"; } }
        /// <summary>
        /// Only the scheme, with no host, so the text is not a usable address until more is typed
        /// after it.
        /// </summary>
        public static string NewLinkLocation { get { return "http://"; } }
        public static string NoAlarmGroupSetting { get { return "No action is set up for alarms."; } }
        /// <summary>
        /// Takes the server name as its one format argument.
        /// </summary>
        public static string OpcAutomationServerNotAvailable { get { return "The OPC server {0} is not available."; } }
        public static string Question { get { return "Question"; } }
        public static string ShowDialogEquationBuilder { get { return "Equation builder"; } }
        public static string ShowDialogEquationBuilder_Result { get { return "Result"; } }
        /// <summary>
        /// Takes one format argument, which fills the "of {0}" part.
        /// </summary>
        public static string SmartcontrolItemsNotAvailable { get { return "The working tables of {0} are not available."; } }
        public static string TestConnectionFailed { get { return "The connection test failed."; } }
        public static string TestConnectionOk { get { return "The connection test succeeded."; } }
        /// <summary>
        /// The same text as Channels.IncorrectHostname; the two are separate, so changing one
        /// leaves the other as it is.
        /// </summary>
        public static string TestIncorrectHost { get { return "The host name is not correct."; } }
        public static string TestIncorrectModel { get { return "The device model is not correct."; } }
        /// <summary>
        /// Says "slave id" where Channels.IncorrectUnitId says "unit id".
        /// </summary>
        public static string TestIncorrectSlaveId { get { return "The slave id is not correct."; } }
        public static string ThisIsTheNewGroup { get { return "New group"; } }
        /// <summary>The SmartLogger portal page that lists the devices (NIUs) it knows, on this machine.</summary>
        public static string SmartLoggerNiuList { get { return "http://127.0.0.1/Portal/GetDeviceList"; } }
    }
}
