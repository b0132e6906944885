/*
 * Unit prefixes ordered by scale, each step a factor of 1000, with None (6) between Milli and
 * Kilo.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum HintGreekPrefix
    {
        DontCare = 0,
        Femto = 1,
        Pico = 2,
        Nano = 3,
        Micro = 4,
        Milli = 5,
        None = 6,
        Kilo = 7,
        Mega = 8,
        Giga = 9,
        Tera = 10
    }
}
