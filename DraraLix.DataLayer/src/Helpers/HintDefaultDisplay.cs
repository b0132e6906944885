/*
 * Default display hint; DontCare (0) is the default.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum HintDefaultDisplay
    {
        DontCare = 0,
        MAG = 1,
        ANG = 2,
        REAL = 3,
        IMAG = 4,
        RX = 5
    }
}
