using System;
using System.Runtime.CompilerServices;
using CustomAttribute = global::System.Attribute;
using System.Security.Permissions;

namespace App.Markers
{
	internal class AssemblyInfoAttribute : CustomAttribute
	{
		public AssemblyInfoAttribute(string str)
		{
            
		}
    }

    internal sealed class ResourceStrings
    {
        public ResourceStrings() { }

        internal static string ResourceString01 = MessageCatalog.GetMessage(20537);
        internal static string ResourceString02 = MessageCatalog.GetMessage(20669);
        internal static string ResourceString03 = MessageCatalog.GetMessage(20738);
        internal static string ResourceString04 = MessageCatalog.GetMessage(21020);
        internal static string ResourceString05 = MessageCatalog.GetMessage(21051);
        internal static string ResourceString06 = MessageCatalog.GetMessage(21110);
        internal static string ResourceString07 = MessageCatalog.GetMessage(21181);
        internal static string ResourceString08 = MessageCatalog.GetMessage(19802);
        internal static string ResourceString09 = MessageCatalog.GetMessage(21194);
        internal static string ResourceString10 = MessageCatalog.GetMessage(21205);
        internal static string ResourceString11 = MessageCatalog.GetMessage(21268);
        internal static string ResourceString12 = MessageCatalog.GetMessage(21341);
        internal static string ResourceString13 = MessageCatalog.GetMessage(21350);
        internal static string ResourceString14 = MessageCatalog.GetMessage(21411);
    }
}
