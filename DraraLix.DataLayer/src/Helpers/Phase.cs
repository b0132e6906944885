/*
 * Phase identifiers: single and line-to-line phases, summary phases, general numbered phases and
 * max/min phases.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum Phase
    {
        /// <summary>
        /// There are gaps at 10 to 12 and at 35, so casts of those numbers give unnamed values.
        /// </summary>
        None = 0,
        AN = 1,
        BN = 2,
        CN = 3,
        NG = 4,
        AB = 5,
        BC = 6,
        CA = 7,
        RES = 8,
        NET = 9,
        Total = 13,
        LN_AVE = 14,
        LL_AVE = 15,
        Worst = 16,
        Plus = 17,
        Minus = 18,
        /// <summary>
        /// General_N is 18 + N, so General_1 is 19 and General_16 is 34.
        /// </summary>
        General_1 = 19,
        General_2 = 20,
        General_3 = 21,
        General_4 = 22,
        General_5 = 23,
        General_6 = 24,
        General_7 = 25,
        General_8 = 26,
        General_9 = 27,
        General_10 = 28,
        General_11 = 29,
        General_12 = 30,
        General_13 = 31,
        General_14 = 32,
        General_15 = 33,
        General_16 = 34,
        LN_Max = 36,
        LN_Min = 37,
        LL_Max = 38,
        LL_Min = 39
    }
}
