/*
 * Each factory turns an ordered set of column builders into one column-tuple value by passing its
 * arguments straight to the matching constructor, position for position. Because Create is a
 * generic method, C# infers every type argument from the arguments, which a constructor call
 * cannot do. A caller can therefore write Create(...) with the columns alone instead of spelling
 * out up to thirty-five type parameters. The factories share no state and may be called in any
 * order.
 */
using DraraLix.DataLayer.Migrations;

namespace Support
{
    /// <summary>
    /// Builds a ColumnTupleF from its columns, for a CreateTable call of DraraLixObjects_Version_PM20_1.
    /// </summary>
    internal static class ColumnTupleFFactory
    {
        /// <summary>
        /// Sixteen columns: c1 lands in the first slot and c16 in the last, so reordering the
        /// arguments reorders the tuple's columns.
        /// </summary>
        internal static ColumnTupleF<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(T1 c1, T2 c2, T3 c3, T4 c4, T5 c5, T6 c6, T7 c7, T8 c8, T9 c9, T10 c10, T11 c11, T12 c12, T13 c13, T14 c14, T15 c15, T16 c16)
        {
            return new ColumnTupleF<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16);
        }
    }

    /// <summary>
    /// Builds a ColumnTupleG from its columns, for a CreateTable call of DraraLixObjects_Version_PM20_1.
    /// </summary>
    internal static class ColumnTupleGFactory
    {
        /// <summary>
        /// The widest factory, with thirty-five columns, and every one of c1 to c35 must be
        /// supplied because there are no optional parameters; a table with another column count
        /// needs another tuple type.
        /// </summary>
        internal static ColumnTupleG<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29, T30, T31, T32, T33, T34, T35> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29, T30, T31, T32, T33, T34, T35>(T1 c1, T2 c2, T3 c3, T4 c4, T5 c5, T6 c6, T7 c7, T8 c8, T9 c9, T10 c10, T11 c11, T12 c12, T13 c13, T14 c14, T15 c15, T16 c16, T17 c17, T18 c18, T19 c19, T20 c20, T21 c21, T22 c22, T23 c23, T24 c24, T25 c25, T26 c26, T27 c27, T28 c28, T29 c29, T30 c30, T31 c31, T32 c32, T33 c33, T34 c34, T35 c35)
        {
            // Passes c1 to c35 in the same order, so adding a column means adding a type
            // parameter, a parameter and an argument here together.
            return new ColumnTupleG<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29, T30, T31, T32, T33, T34, T35>(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16, c17, c18, c19, c20, c21, c22, c23, c24, c25, c26, c27, c28, c29, c30, c31, c32, c33, c34, c35);
        }
    }

    /// <summary>
    /// Builds a ColumnTupleH from its columns, for a CreateTable call of DraraLixObjects_Version_PM20_1.
    /// </summary>
    internal static class ColumnTupleHFactory
    {
        /// <summary>
        /// Ten columns, inferred as T1 to T10 from the arguments; a call with nine or eleven
        /// arguments finds no matching Create in this class and does not compile.
        /// </summary>
        internal static ColumnTupleH<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(T1 c1, T2 c2, T3 c3, T4 c4, T5 c5, T6 c6, T7 c7, T8 c8, T9 c9, T10 c10)
        {
            return new ColumnTupleH<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10);
        }
    }

    /// <summary>
    /// Builds a ColumnTupleI from its columns, for a CreateTable call of DraraLixObjects_Version_PM20_1.
    /// </summary>
    internal static class ColumnTupleIFactory
    {
        /// <summary>
        /// Nine columns, the smallest of these factories; the same order rule holds as for the
        /// others.
        /// </summary>
        internal static ColumnTupleI<T1, T2, T3, T4, T5, T6, T7, T8, T9> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 c1, T2 c2, T3 c3, T4 c4, T5 c5, T6 c6, T7 c7, T8 c8, T9 c9)
        {
            return new ColumnTupleI<T1, T2, T3, T4, T5, T6, T7, T8, T9>(c1, c2, c3, c4, c5, c6, c7, c8, c9);
        }
    }

    /// <summary>
    /// Builds a ColumnTupleEighteen from its columns, for a CreateTable call of DraraLixObjects_Version_PM20_1.
    /// </summary>
    internal static class ColumnTupleEighteenFactory
    {
        /// <summary>
        /// Eighteen columns; the result type is named by its count rather than by a letter, but it
        /// is built the same way.
        /// </summary>
        internal static ColumnTupleEighteen<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>(T1 c1, T2 c2, T3 c3, T4 c4, T5 c5, T6 c6, T7 c7, T8 c8, T9 c9, T10 c10, T11 c11, T12 c12, T13 c13, T14 c14, T15 c15, T16 c16, T17 c17, T18 c18)
        {
            return new ColumnTupleEighteen<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16, c17, c18);
        }
    }

    /// <summary>
    /// Builds a ColumnTupleK from its columns, for a CreateTable call of DraraLixObjects_Version_PM20_1.
    /// </summary>
    internal static class ColumnTupleKFactory
    {
        /// <summary>
        /// Twenty columns, each placed in its slot as given, without being inspected by this
        /// method.
        /// </summary>
        internal static ColumnTupleK<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>(T1 c1, T2 c2, T3 c3, T4 c4, T5 c5, T6 c6, T7 c7, T8 c8, T9 c9, T10 c10, T11 c11, T12 c12, T13 c13, T14 c14, T15 c15, T16 c16, T17 c17, T18 c18, T19 c19, T20 c20)
        {
            return new ColumnTupleK<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16, c17, c18, c19, c20);
        }
    }
}
