using System;

namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// Tells listeners that a view model changed a value (the services' start-up mode).
    /// </summary>
    internal static class WeakReferenceMessengerEvent
    {
        internal static event Action<object, object> Published;

        internal static void Publish(object sender, object value)
        {
            var published = Published;
            if (published != null)
                published(sender, value);
        }
    }
}
