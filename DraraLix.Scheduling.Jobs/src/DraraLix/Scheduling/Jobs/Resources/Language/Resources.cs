namespace DraraLix.Scheduling.Jobs.Resources.Language
{
    /// <summary>
    /// The Schedule view's messages (Resources.resx beside this file).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Created once on first read; the base name must match the embedded resource's manifest
        /// name.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("DraraLix.Scheduling.Jobs.Resources.Language.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While this stays null, lookups use the thread's current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AtleastOneCharForDailyJobNameError
        {
            // Returns null when the key is absent from the culture and its fallbacks.
            get { return ResourceManager.GetString("AtleastOneCharForDailyJobNameError", resourceCulture); }
        }

        public static string JobExistsError
        {
            get { return ResourceManager.GetString("JobExistsError", resourceCulture); }
        }

        public static string EmailAddressValidationMessage
        {
            get { return ResourceManager.GetString("EmailAddressValidationMessage", resourceCulture); }
        }
    }
}
