namespace DraraLix.DataLayer.DataClasses
{
    #region Enumerations

    /// <summary>
    /// ByteOrder.
    /// </summary>    
    public enum ByteOrder
    {
        /// <summary>
        /// AB CD 
        /// </summary>        
        AB_CD = 0,

        /// <summary>
        /// CD AB 
        /// </summary>
        CD_AB = 1,

        /// <summary>
        /// B A D C
        /// </summary>
        BA_DC = 2,

        /// <summary>
        /// D C B A 
        /// </summary>
        DC_BA = 3
    }    

    #endregion
}
