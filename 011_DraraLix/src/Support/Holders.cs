using System;
using System.Windows;
using Infragistics.Controls.Charts;
using DraraLix.Common.Messages;
using DraraLix.Licensing;

namespace Support
{
    // Names the obfuscator gave to the calls it moved out of its callers.
    internal static class Holder294
    {
        internal static LogicNP.CryptoLicensing.CryptoLicense Get(ProductLicense license)
        {
            return license.License;
        }
    }

    internal static class SingletonHolder448
    {
        internal static bool Check(LogicNP.CryptoLicensing.CryptoLicense license, int feature)
        {
            return license.IsFeaturePresentEx(feature);
        }
    }

    internal static class Holder202
    {
        internal static Action<ShowSetLimitMessage> Get(ShowSetLimitMessage message)
        {
            return message.Callback;
        }
    }

    internal static class Holder157
    {
        internal static void Invoke(Action<ShowSetLimitMessage> callback, ShowSetLimitMessage message)
        {
            callback(message);
        }
    }

    internal static class SingletonHolder428
    {
        internal static Action<ShowAddCommentMessage> Get(ShowAddCommentMessage message)
        {
            return message.Callback;
        }
    }

    internal static class Holder335
    {
        internal static void Invoke(Action<ShowAddCommentMessage> callback, ShowAddCommentMessage message)
        {
            callback(message);
        }
    }

    internal static class SingletonHolder188
    {
        internal static Rect GetRect(ScalerParams p)
        {
            return p.ViewportRect;
        }
    }
}
