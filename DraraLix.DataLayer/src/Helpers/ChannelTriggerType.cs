namespace DraraLix.DataLayer.Helpers
{
    #region Enumerations

    /// <summary>
    /// ChannelTriggerType.
    /// </summary>
    public enum ChannelTriggerType
    {
        /// <summary>
        /// The none.
        /// </summary>
        None = 0,

        /// <summary>
        /// The normal to lo.
        /// </summary>
        NORMAL_TO_LO = 1,

        /// <summary>
        /// The normal to lo lo.
        /// </summary>
        NORMAL_TO_LO_LO = 2,

        /// <summary>
        /// The normal to hi.
        /// </summary>
        NORMAL_TO_HI = 3,

        /// <summary>
        /// The normal to hi hi.
        /// </summary>
        NORMAL_TO_HI_HI = 4,

        /// <summary>
        /// The lo lo to lo.
        /// </summary>
        LO_LO_TO_LO = 5,

        /// <summary>
        /// The lo lo to normal.
        /// </summary>
        LO_LO_TO_NORMAL = 6,

        /// <summary>
        /// The lo lo to h i.
        /// </summary>
        LO_LO_TO_HI = 7,

        /// <summary>
        /// The lo lo to h i h i.
        /// </summary>
        LO_LO_TO_HI_HI = 8,

        /// <summary>
        /// The l o t o lo lo.
        /// </summary>
        LO_TO_LO_LO = 9,

        /// <summary>
        /// The l o t o normal.
        /// </summary>
        LO_TO_NORMAL = 10,

        /// <summary>
        /// The l o t o h i.
        /// </summary>
        LO_TO_HI = 11,

        /// <summary>
        /// The l o t o h i h i.
        /// </summary>
        LO_TO_HI_HI = 12,

        /// <summary>
        /// The h i t o lo lo.
        /// </summary>
        HI_TO_LO_LO = 13,

        /// <summary>
        /// The h i t o lo.
        /// </summary>
        HI_TO_LO = 14,

        /// <summary>
        /// The h i t o normal.
        /// </summary>
        HI_TO_NORMAL = 15,

        /// <summary>
        /// The h i t o h i h i.
        /// </summary>
        HI_TO_HI_HI = 16,

        /// <summary>
        /// The h i h i t o lo lo.
        /// </summary>
        HI_HI_TO_LO_LO = 17,

        /// <summary>
        /// The h i h i t o lo.
        /// </summary>
        HI_HI_TO_LO = 18,

        /// <summary>
        /// The h i h i t o normal.
        /// </summary>
        HI_HI_TO_NORMAL = 19,

        /// <summary>
        /// The h i h i t o h i.
        /// </summary>
        HI_HI_TO_HI = 20,

        /// <summary>
        /// The d b lo.
        /// </summary>
        DB_LO = 21,

        /// <summary>
        /// The d b hi.
        /// </summary>
        DB_HI = 22,

        /// <summary>
        /// The periodic.
        /// </summary>
        Periodic = 23,

        /// <summary>
        /// The manual.
        /// </summary>
        Manual = 24,

        /// <summary>
        /// The INT cross trig.
        /// </summary>
        INT_CROSS_TRIG = 25,

        /// <summary>
        /// The EXT cross trig.
        /// </summary>
        EXT_CROSS_TRIG = 26,

        /// <summary>
        /// The module.
        /// </summary>
        Module = 27,

        /// <summary>
        /// The rate.
        /// </summary>
        Rate = 28
    }

    #endregion
}
