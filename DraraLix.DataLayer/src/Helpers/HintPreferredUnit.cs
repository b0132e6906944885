/*
 * Preferred unit hint, numbered from 1; no member is 0.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum HintPreferredUnit
    {
        ENG = 1,
        PCT = 2,
        PU = 3
    }
}
