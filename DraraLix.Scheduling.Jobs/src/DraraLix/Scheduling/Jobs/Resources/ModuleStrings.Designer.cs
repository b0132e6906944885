namespace DraraLix.Scheduling.Jobs.Resources
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ModuleStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ModuleStrings()
        {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DraraLix.Scheduling.Jobs.Resources.ModuleStrings", typeof(ModuleStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Replaces the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        public static string buttonCancelContent
        {
            get
            {
                return ResourceManager.GetString("buttonCancelContent", resourceCulture);
            }
        }
        public static string buttonDeleteContent
        {
            get
            {
                return ResourceManager.GetString("buttonDeleteContent", resourceCulture);
            }
        }
        public static string buttonOkContent
        {
            get
            {
                return ResourceManager.GetString("buttonOkContent", resourceCulture);
            }
        }
        public static string buttonRefreshContent
        {
            get
            {
                return ResourceManager.GetString("buttonRefreshContent", resourceCulture);
            }
        }
        public static string gridColumnChooser
        {
            get
            {
                return ResourceManager.GetString("gridColumnChooser", resourceCulture);
            }
        }
        public static string gridGroupByText
        {
            get
            {
                return ResourceManager.GetString("gridGroupByText", resourceCulture);
            }
        }
        public static string labelFirst
        {
            get
            {
                return ResourceManager.GetString("labelFirst", resourceCulture);
            }
        }
        public static string labelFourth
        {
            get
            {
                return ResourceManager.GetString("labelFourth", resourceCulture);
            }
        }
        public static string labelLast
        {
            get
            {
                return ResourceManager.GetString("labelLast", resourceCulture);
            }
        }
        public static string labelSecond
        {
            get
            {
                return ResourceManager.GetString("labelSecond", resourceCulture);
            }
        }
        public static string labelThird
        {
            get
            {
                return ResourceManager.GetString("labelThird", resourceCulture);
            }
        }
        public static string messageInvalidEmailAddress
        {
            get
            {
                return ResourceManager.GetString("messageInvalidEmailAddress", resourceCulture);
            }
        }
        public static string messageJobNameNotUnique
        {
            get
            {
                return ResourceManager.GetString("messageJobNameNotUnique", resourceCulture);
            }
        }
        public static string messageLoadingJobs
        {
            get
            {
                return ResourceManager.GetString("messageLoadingJobs", resourceCulture);
            }
        }
        public static string messageNoJobNameSpecified
        {
            get
            {
                return ResourceManager.GetString("messageNoJobNameSpecified", resourceCulture);
            }
        }
        public static string messageSelectedJobChangingFailed
        {
            get
            {
                return ResourceManager.GetString("messageSelectedJobChangingFailed", resourceCulture);
            }
        }
        public static string messageTilteWarning
        {
            get
            {
                return ResourceManager.GetString("messageTilteWarning", resourceCulture);
            }
        }
        public static string messageTitleCannotBuildSchedule
        {
            get
            {
                return ResourceManager.GetString("messageTitleCannotBuildSchedule", resourceCulture);
            }
        }
        public static string messageTitleError
        {
            get
            {
                return ResourceManager.GetString("messageTitleError", resourceCulture);
            }
        }
        public static string messageUnableToDeleteJob
        {
            get
            {
                return ResourceManager.GetString("messageUnableToDeleteJob", resourceCulture);
            }
        }
        public static string messageUnableToSendMail
        {
            get
            {
                return ResourceManager.GetString("messageUnableToSendMail", resourceCulture);
            }
        }
        public static string messageUnknownLanguage
        {
            get
            {
                return ResourceManager.GetString("messageUnknownLanguage", resourceCulture);
            }
        }
        public static string questionMessageJobDelete
        {
            get
            {
                return ResourceManager.GetString("questionMessageJobDelete", resourceCulture);
            }
        }
        public static string questionTitleContinue
        {
            get
            {
                return ResourceManager.GetString("questionTitleContinue", resourceCulture);
            }
        }
        public static string screenJobsViewTitle
        {
            get
            {
                return ResourceManager.GetString("screenJobsViewTitle", resourceCulture);
            }
        }
        public static string screenScheduleCheckboxSetExpireDate
        {
            get
            {
                return ResourceManager.GetString("screenScheduleCheckboxSetExpireDate", resourceCulture);
            }
        }
        public static string screenScheduleLabelApril
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelApril", resourceCulture);
            }
        }
        public static string screenScheduleLabelAugust
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelAugust", resourceCulture);
            }
        }
        public static string screenScheduleLabelDaily
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelDaily", resourceCulture);
            }
        }
        public static string screenScheduleLabelDayOfTheMonth
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelDayOfTheMonth", resourceCulture);
            }
        }
        public static string screenScheduleLabelDayOfTheWeek
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelDayOfTheWeek", resourceCulture);
            }
        }
        public static string screenScheduleLabelDays
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelDays", resourceCulture);
            }
        }
        public static string screenScheduleLabelDecember
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelDecember", resourceCulture);
            }
        }
        public static string screenScheduleLabelEndDate
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelEndDate", resourceCulture);
            }
        }
        public static string screenScheduleLabelEndTime
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelEndTime", resourceCulture);
            }
        }
        public static string screenScheduleLabelEvery
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelEvery", resourceCulture);
            }
        }
        public static string screenScheduleLabelFebruary
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelFebruary", resourceCulture);
            }
        }
        public static string screenScheduleLabelFriday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelFriday", resourceCulture);
            }
        }
        public static string screenScheduleLabelHours
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelHours", resourceCulture);
            }
        }
        public static string screenScheduleLabelJanuary
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelJanuary", resourceCulture);
            }
        }
        public static string screenScheduleLabelJobname
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelJobname", resourceCulture);
            }
        }
        public static string screenScheduleLabelJuly
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelJuly", resourceCulture);
            }
        }
        public static string screenScheduleLabelJune
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelJune", resourceCulture);
            }
        }
        public static string screenScheduleLabelMarch
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelMarch", resourceCulture);
            }
        }
        public static string screenScheduleLabelMay
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelMay", resourceCulture);
            }
        }
        public static string screenScheduleLabelMinutes
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelMinutes", resourceCulture);
            }
        }
        public static string screenScheduleLabelMonday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelMonday", resourceCulture);
            }
        }
        public static string screenScheduleLabelMonth
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelMonth", resourceCulture);
            }
        }
        public static string screenScheduleLabelMonthly
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelMonthly", resourceCulture);
            }
        }
        public static string screenScheduleLabelNovember
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelNovember", resourceCulture);
            }
        }
        public static string screenScheduleLabelOccurs
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelOccurs", resourceCulture);
            }
        }
        public static string screenScheduleLabelOctober
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelOctober", resourceCulture);
            }
        }
        public static string screenScheduleLabelOn
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelOn", resourceCulture);
            }
        }
        public static string screenScheduleLabelOneTime
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelOneTime", resourceCulture);
            }
        }
        public static string screenScheduleLabelRecipients
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelRecipients", resourceCulture);
            }
        }
        public static string screenScheduleLabelSaturday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelSaturday", resourceCulture);
            }
        }
        public static string screenScheduleLabelSeconds
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelSeconds", resourceCulture);
            }
        }
        public static string screenScheduleLabelSeptember
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelSeptember", resourceCulture);
            }
        }
        public static string screenScheduleLabelStartDate
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelStartDate", resourceCulture);
            }
        }
        public static string screenScheduleLabelStartTime
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelStartTime", resourceCulture);
            }
        }
        public static string screenScheduleLabelSunday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelSunday", resourceCulture);
            }
        }
        public static string screenScheduleLabelThursday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelThursday", resourceCulture);
            }
        }
        public static string screenScheduleLabelTuesday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelTuesday", resourceCulture);
            }
        }
        public static string screenScheduleLabelUseDateDifference
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelUseDateDifference", resourceCulture);
            }
        }
        public static string screenScheduleLabelWednesday
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelWednesday", resourceCulture);
            }
        }
        public static string screenScheduleLabelWeekly
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelWeekly", resourceCulture);
            }
        }
        public static string screenScheduleLabelWeeks
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelWeeks", resourceCulture);
            }
        }
        public static string screenScheduleLabelYear
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelYear", resourceCulture);
            }
        }
        public static string screenScheduleLabelYearly
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelYearly", resourceCulture);
            }
        }
        public static string screenScheduleLabelYears
        {
            get
            {
                return ResourceManager.GetString("screenScheduleLabelYears", resourceCulture);
            }
        }
        public static string screenScheduleTitle
        {
            get
            {
                return ResourceManager.GetString("screenScheduleTitle", resourceCulture);
            }
        }
    }
}
