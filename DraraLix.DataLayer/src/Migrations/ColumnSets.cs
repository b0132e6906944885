namespace DraraLix.DataLayer.Migrations
{
    // The column sets of the migrations' CreateTable calls, written by the decompiler as
    // anonymous types: one read-only property per column, in order.

    internal sealed class ColumnDuo<T1, T2>
    {
        /// <summary>
        /// Class type arguments are not inferred from a constructor call, so a call site spells out
        /// every column type, as in new ColumnDuo&lt;A, B&gt;(a, b).
        /// </summary>
        public ColumnDuo(T1 item1, T2 item2)
        {
            // No set overrides Equals or GetHashCode, so two instances with equal items are equal
            // only by reference, unlike a C# anonymous type.
            Item1 = item1;
            Item2 = item2;
        }

        /// <summary>
        /// Get-only: each Item is assigned once in the constructor and never changes; a column
        /// object is held by reference, not copied.
        /// </summary>
        public T1 Item1 { get; }
        public T2 Item2 { get; }
    }

    /// <summary>
    /// Sets exist for 2, 4, 9, 10, 13, 15, 16, 17, 18, 20, 23, 28 and 35 columns. Being sealed,
    /// none can be widened by inheritance, so a table with another count needs a new class with
    /// that many type parameters.
    /// </summary>
    internal sealed class ColumnNonet<T1, T2, T3, T4, T5, T6, T7, T8, T9>
    {
        /// <summary>
        /// Arguments are stored as given, with no null checks; Item n holds the n-th argument.
        /// </summary>
        public ColumnNonet(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
        }

        /// <summary>
        /// Keep the properties in the same order as the constructor parameters, which follow the
        /// column order of the table.
        /// </summary>
        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
    }

    /// <summary>
    /// Same shape as ColumnDuo but a separate type: a ColumnPair&lt;A, B&gt; cannot be passed where
    /// a ColumnDuo&lt;A, B&gt; is expected.
    /// </summary>
    internal sealed class ColumnPair<T1, T2>
    {
        public ColumnPair(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
    }

    /// <summary>
    /// Four columns, Item1 to Item4.
    /// </summary>
    internal sealed class ColumnQuad<T1, T2, T3, T4>
    {
        public ColumnQuad(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
    }

    /// <summary>
    /// Thirteen columns; Item13 holds the last one.
    /// </summary>
    internal sealed class ColumnSet13<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>
    {
        public ColumnSet13(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
    }

    /// <summary>
    /// Despite its name, 23 columns, fewer than ColumnSetWidest with 28 and ColumnTupleG with 35.
    /// </summary>
    internal sealed class ColumnSetLarge<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23>
    {
        /// <summary>
        /// Every one of the 23 arguments is required; a table with fewer columns takes a smaller
        /// set, not default values here.
        /// </summary>
        public ColumnSetLarge(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17, T18 item18, T19 item19, T20 item20, T21 item21, T22 item22, T23 item23)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
            Item18 = item18;
            Item19 = item19;
            Item20 = item20;
            Item21 = item21;
            Item22 = item22;
            Item23 = item23;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
        public T18 Item18 { get; }
        public T19 Item19 { get; }
        public T20 Item20 { get; }
        public T21 Item21 { get; }
        public T22 Item22 { get; }
        public T23 Item23 { get; }
    }

    /// <summary>
    /// 18 columns, the same count as ColumnTupleEighteen; the two types are not interchangeable.
    /// </summary>
    internal sealed class ColumnSetMedium<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>
    {
        public ColumnSetMedium(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17, T18 item18)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
            Item18 = item18;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
        public T18 Item18 { get; }
    }

    /// <summary>
    /// 15 columns, like ColumnSetWide; both exist as separate types, so the type at a call site
    /// must match the one its lambda builds.
    /// </summary>
    internal sealed class ColumnSetSmall<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>
    {
        public ColumnSetSmall(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
    }

    /// <summary>
    /// Same 15-column shape as ColumnSetSmall.
    /// </summary>
    internal sealed class ColumnSetWide<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>
    {
        public ColumnSetWide(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
    }

    /// <summary>
    /// 28 columns; ColumnTupleG, with 35, is the widest set here.
    /// </summary>
    internal sealed class ColumnSetWidest<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28>
    {
        public ColumnSetWidest(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17, T18 item18, T19 item19, T20 item20, T21 item21, T22 item22, T23 item23, T24 item24, T25 item25, T26 item26, T27 item27, T28 item28)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
            Item18 = item18;
            Item19 = item19;
            Item20 = item20;
            Item21 = item21;
            Item22 = item22;
            Item23 = item23;
            Item24 = item24;
            Item25 = item25;
            Item26 = item26;
            Item27 = item27;
            Item28 = item28;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
        public T18 Item18 { get; }
        public T19 Item19 { get; }
        public T20 Item20 { get; }
        public T21 Item21 { get; }
        public T22 Item22 { get; }
        public T23 Item23 { get; }
        public T24 Item24 { get; }
        public T25 Item25 { get; }
        public T26 Item26 { get; }
        public T27 Item27 { get; }
        public T28 Item28 { get; }
    }

    /// <summary>
    /// 17 columns, the only set of that width.
    /// </summary>
    internal sealed class ColumnSeventeen<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17>
    {
        public ColumnSeventeen(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
    }

    /// <summary>
    /// 16 columns, the same shape as ColumnTupleF.
    /// </summary>
    internal sealed class ColumnSixteen<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>
    {
        public ColumnSixteen(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
    }

    /// <summary>
    /// 18 columns, the same shape as ColumnSetMedium.
    /// </summary>
    internal sealed class ColumnTupleEighteen<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>
    {
        public ColumnTupleEighteen(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17, T18 item18)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
            Item18 = item18;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
        public T18 Item18 { get; }
    }

    /// <summary>
    /// 16 columns, the same shape as ColumnSixteen.
    /// </summary>
    internal sealed class ColumnTupleF<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>
    {
        public ColumnTupleF(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
    }

    /// <summary>
    /// 35 columns, the most of any set; each column is one constructor argument, in table order.
    /// </summary>
    internal sealed class ColumnTupleG<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29, T30, T31, T32, T33, T34, T35>
    {
        /// <summary>
        /// Adding or removing a column here means changing the type parameter list, the constructor
        /// and the properties together, since each must have 35 entries.
        /// </summary>
        public ColumnTupleG(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17, T18 item18, T19 item19, T20 item20, T21 item21, T22 item22, T23 item23, T24 item24, T25 item25, T26 item26, T27 item27, T28 item28, T29 item29, T30 item30, T31 item31, T32 item32, T33 item33, T34 item34, T35 item35)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
            Item18 = item18;
            Item19 = item19;
            Item20 = item20;
            Item21 = item21;
            Item22 = item22;
            Item23 = item23;
            Item24 = item24;
            Item25 = item25;
            Item26 = item26;
            Item27 = item27;
            Item28 = item28;
            Item29 = item29;
            Item30 = item30;
            Item31 = item31;
            Item32 = item32;
            Item33 = item33;
            Item34 = item34;
            Item35 = item35;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
        public T18 Item18 { get; }
        public T19 Item19 { get; }
        public T20 Item20 { get; }
        public T21 Item21 { get; }
        public T22 Item22 { get; }
        public T23 Item23 { get; }
        public T24 Item24 { get; }
        public T25 Item25 { get; }
        public T26 Item26 { get; }
        public T27 Item27 { get; }
        public T28 Item28 { get; }
        public T29 Item29 { get; }
        public T30 Item30 { get; }
        public T31 Item31 { get; }
        public T32 Item32 { get; }
        public T33 Item33 { get; }
        public T34 Item34 { get; }
        public T35 Item35 { get; }
    }

    /// <summary>
    /// Ten columns, the only set of that width.
    /// </summary>
    internal sealed class ColumnTupleH<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
    {
        public ColumnTupleH(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
    }

    /// <summary>
    /// Nine columns, the same shape as ColumnNonet.
    /// </summary>
    internal sealed class ColumnTupleI<T1, T2, T3, T4, T5, T6, T7, T8, T9>
    {
        public ColumnTupleI(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
    }

    /// <summary>
    /// Twenty columns, the only set of that width.
    /// </summary>
    internal sealed class ColumnTupleK<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>
    {
        public ColumnTupleK(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13, T14 item14, T15 item15, T16 item16, T17 item17, T18 item18, T19 item19, T20 item20)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
            Item7 = item7;
            Item8 = item8;
            Item9 = item9;
            Item10 = item10;
            Item11 = item11;
            Item12 = item12;
            Item13 = item13;
            Item14 = item14;
            Item15 = item15;
            Item16 = item16;
            Item17 = item17;
            Item18 = item18;
            Item19 = item19;
            Item20 = item20;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
        public T14 Item14 { get; }
        public T15 Item15 { get; }
        public T16 Item16 { get; }
        public T17 Item17 { get; }
        public T18 Item18 { get; }
        public T19 Item19 { get; }
        public T20 Item20 { get; }
    }
}
