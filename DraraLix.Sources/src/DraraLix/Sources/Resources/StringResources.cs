// Names the sources module uses: the regions it navigates in (the shell's), the entity property names whose
// changes it watches, the protocol names of a source (its source type in lower case) and the model ProgIDs.
using DraraLix.Common.BaseClasses;

namespace DraraLix.Sources
{
    /// <summary>
    /// These are consts, so their values are copied into each calling assembly at compile time; a
    /// change takes effect only once those callers are rebuilt.
    /// </summary>
    public static class StringResources
    {
        /// <summary>
        /// An alias of the shell's region name, so both always name the same region.
        /// </summary>
        public const string OVERVIEWREGION = StringConst.LEFTREGION;
        public const string DETAILSREGION = StringConst.MAINREGION;
        public const string ALARMSPROPERTY = "Alarms";
        public const string CITYPROPERTY = "City";
        public const string COUNTRYPROPERTY = "Country";
        public const string DESCRIPTIONPROPERTY = "Description";
        public const string ERRORPROPERTY = "Error";
        public const string GROUPPROPERTY = "GroupId";
        public const string HASERRORSPROPERTY = "HasErrors";
        public const string IDPROPERTY = "Id";
        public const string LATPROPERTY = "Latitude";
        public const string LOCKIDPROPERTY = "LockId";
        /// <summary>
        /// Must match the watched property's name letter for letter, as it is spelled here.
        /// </summary>
        public const string LONGPROPERTY = "Longtitude";
        /// <summary>
        /// The same value as DESCRIPTIONPROPERTY, so a change to Description matches both names.
        /// </summary>
        public const string NAMEPROPERTY = "Description";
        public const string PARENTIDPROPERTY = "ParentGroupId";
        public const string SHOWINPQPROPERTY = "ShowInPowerQuality";
        public const string SOURCEPROPERTY = "Source";
        public const string STREETPROPERTY = "Address";
        public const string VISIBLEPROPERTY = "IsActive";
        public const string ZIPPROPERTY = "Zipcode";
        public const string TAG = "Tag";
        /// <summary>
        /// The protocol names are lower case; a comparison that is case-sensitive fails against any
        /// other casing.
        /// </summary>
        public const string MODBUSTCPPROTOCOL = "modbustcp";
        public const string MODBUSRTUPROTOCOL = "modbusrtu";
        public const string OPCPROTOCOL = "opc";
        public const string SMARTCONTROLPROTOCOL = "smartcontrol";
        public const string SQLPROTOCOL = "sql";
        public const string PINGPROTOCOL = "ping";
        public const string PROGIDPREFIX = "progid";
        public const string IEXAPLUSPROGID = "iexaplus";
        public const string IEXANGRADDPROGID = "iexangradd";
        public const string OPCURLFORMAT = "opcda://{0}/{1}";
        public const string LICENSETITLE = "Licence";
        public const string LOGSOURCE = "DraraLix.Sources";
        public const string EDITSETTINGSTAG = "EditSettings";
    }
}
