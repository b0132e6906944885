namespace DraraLix.Resources.Language
{
    /// <summary>
    /// Common labels (Resources.resx beside this file): month names, ordinals and the error caption.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Created on first read of ResourceManager, without a lock, so concurrent first reads can
        /// each create a manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal constructor: all members are static and other assemblies cannot create
        /// instances.
        /// </summary>
        internal Resources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("DraraLix.Resources.Language.Resources", typeof(Resources).Assembly);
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

        public static string Common_JanLabel
        {
            // GetString returns null when the key is absent from the culture and its fallbacks.
            get { return ResourceManager.GetString("Common_JanLabel", resourceCulture); }
        }

        public static string Common_FebLabel
        {
            get { return ResourceManager.GetString("Common_FebLabel", resourceCulture); }
        }

        public static string Common_MarLabel
        {
            get { return ResourceManager.GetString("Common_MarLabel", resourceCulture); }
        }

        public static string Common_AprLabel
        {
            get { return ResourceManager.GetString("Common_AprLabel", resourceCulture); }
        }

        public static string Common_MayLabel
        {
            get { return ResourceManager.GetString("Common_MayLabel", resourceCulture); }
        }

        public static string Common_FirstLabel
        {
            get { return ResourceManager.GetString("Common_FirstLabel", resourceCulture); }
        }

        public static string Common_SecondLabel
        {
            get { return ResourceManager.GetString("Common_SecondLabel", resourceCulture); }
        }

        public static string Common_ThirdLabel
        {
            get { return ResourceManager.GetString("Common_ThirdLabel", resourceCulture); }
        }

        public static string Common_FourthLabel
        {
            get { return ResourceManager.GetString("Common_FourthLabel", resourceCulture); }
        }

        public static string Common_FifthLabel
        {
            get { return ResourceManager.GetString("Common_FifthLabel", resourceCulture); }
        }

        public static string Common_SixthLabel
        {
            get { return ResourceManager.GetString("Common_SixthLabel", resourceCulture); }
        }

        public static string Common_SeventhLabel
        {
            get { return ResourceManager.GetString("Common_SeventhLabel", resourceCulture); }
        }

        public static string Common_Error
        {
            get { return ResourceManager.GetString("Common_Error", resourceCulture); }
        }
    }
}
