namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Names the historical charts' series and first chart carry, as the graph helper names the series
    /// it creates ("Series" + colour for a chart, the Y axis name + colour for the preview chart).
    /// </summary>
    public static class Consts
    {
        public const string SERIE_NAME_CONTAINER = "Series";
        public const string SERIE_NAME_PREVIEW_CONTAINER = "NumericYAxis";
        public const string DATA_CHART = "dataChart1";
    }
}
