/*
 * Defines integer-backed enumerations that the data layer uses to label measured quantities and
 * their characteristics and units, series layouts and value kinds, triggers, physical connections,
 * equipment makers and transformer kinds; some carry comments tying them to the PQDIF
 * specification. Where members have explicit values, a stored integer maps back to a member by
 * number, not by position or name, so changing an existing number changes how data already stored
 * is read. Where no value is given, as throughout Vendor, a member's number comes from its place
 * in the list.
 */
namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Values run without gaps from 0 to 132, then jump to FrequencyHistogram at 135, with 133 and
    /// 134 left as reserved comments. Casting 133 or 134 to this type still succeeds in C# but
    /// yields an unnamed value, for which Enum.IsDefined returns false and ToString returns the
    /// digits.
    /// </summary>
    public enum QuantityCharacteristic
    {
        None = 0,
        Instantaneous = 1,
        Spectra = 2,
        Peak = 3,
        RMS = 4,
        HRMS = 5,
        Frequency = 6,
        TotalThd = 7,
        EvenThd = 8,
        OddThd = 9,
        CrestFactor = 10,
        FormFactor = 11,
        ArithmeticSum = 12,
        S0S1 = 13,
        S2S1 = 14,
        SPos = 15,
        SNeg = 16,
        SZero = 17,
        AverageImbalance = 18,
        TotalThdRMS = 19,
        OddThdRMS = 20,
        EvenThdRMS = 21,
        TID = 22,
        TIDRMS = 23,
        InterharmonicRMS = 24,
        SpectraHGroup = 25,
        SpectraIGroup = 26,
        TIF = 27,
        FlickerMagnitudeAverage = 28,
        FlickerMaximumDVV = 29,
        FlickerFrequencyMaximum = 30,
        FlickerMagnitudeMaximum = 31,
        FlickerWeightedAverage = 32,
        FlickerSpectrum = 33,
        FlickerPST = 34,
        FlickerPLT = 35,
        TIFRMS = 36,
        FlickerPLTSlide = 37,
        FlickerPILPF = 38,
        FlickerPIMAX = 39,
        FlickerPIROOT = 40,
        FlickerPIROOTLPF = 41,
        IT = 42,
        RMSDemand = 43,
        AnsiTDF = 44,
        KFactor = 45,
        TotalDemandDistortion = 46,
        RMSPeakDemand = 47,
        RealPower = 48,
        ReactivePower = 49,
        ApparentPower = 50,
        TruePowerFactor = 51,
        DisplacementFactor = 52,
        RealPowerDemand = 53,
        ReactivePowerDemand = 54,
        ApparentPowerDemand = 55,
        DisplacementFactorDemand = 56,
        TruePowerFactorDemand = 57,
        RealPowerPredictedDemand = 58,
        ReactivePowerPredictedDemand = 59,
        ApparentPowerPredictedDemand = 60,
        RealPowerCoincidentReactivePowerDemand = 61,
        RealPowerCoincidentApparentPowerDemand = 62,
        ReactivePowerCoincidentRealPowerDemand = 63,
        ReactivePowerCoincidentApparentPowerDemand = 64,
        DisplacementFactorCoincidentApparentPowerDemand = 65,
        TruePowerFactorCoincidentApparentPowerDemand = 66,
        TruePowerFactorCoincidentRealPowerDemand = 67,
        TruePowerFactorCoincidentReactivePowerDemand = 68,
        AngleFundamental = 69,
        ReactivePowerFundamentalFrequency = 70,
        TruePowerFactorVector = 71,
        DisplacementFactorVector = 72,
        ApparentPowerVector = 73,
        ApparentPowerVectorFundamentalFrequence = 74,
        ApparentPowerFundamentalFrequence = 75,
        ApparentPowerCoincidentRealPowerDemand = 76,
        ApparentPowerCoincidentReactivePowerDemand = 77,
        TruePowerFactorArithmetic = 78,
        DisplacementFactorArithmetic = 79,
        ApparentPowerArithmetic = 80,
        ApparentPowerArithmeticFundamentalFrequence = 81,
        PeakApparentPowerDemand = 82,
        PeakReactivePowerDemand = 83,
        PeakRealPowerDemand = 84,
        RealPowerNetHarmonic = 85,
        RealPowerHarmonicUnsigned = 86,
        RealPowerFundamentalFrequency = 87,
        RealPowerIntegrated = 88,
        RealPowerIntegratedPositive = 89,
        RealPowerIntegratedPositiveFundamentalFrequency = 90,
        RealPowerIntegratedNegative = 91,
        RealPowerIntegratedNegativeFundamentalFrequency = 92,
        ReactivePowerIntegrated = 93,
        ReactivePowerIntegratedPositive = 94,
        ReactivePowerIntegratedPositiveFundamentalFrequency = 95,
        ReactivePowerIntegratedNegativeFundamentalFrequency = 96,
        ReactivePowerIntegratedNegative = 97,
        ApparentPowerIntegrated = 98,
        ApparentPowerIntegratedFundamentalFrequency = 99,
        RealPowerIvlIntegrated = 100,
        RealPowerIvlIntegratedPositive = 101,
        RealPowerIvlIntegratedPositiveFundamentalFrequency = 102,
        RealPowerIvlIntegratedNegative = 103,
        RealPowerIvlIntegratedNegativeFundamentalFrequency = 104,
        ReactivePowerIvlIntegrated = 105,
        ReactivePowerIvlIntegratedPositive = 106,
        ReactivePowerIvlIntegratedPositiveFundamentalFrequency = 107,
        ReactivePowerIvlIntegratedNegativeFundamentalFrequency = 108,
        ReactivePowerIvlIntegratedNegative = 109,
        ApparentPowerIvlIntegrated = 110,
        ApparentPowerIvlIntegratedFundamentalFrequency = 111,
        DAxisField = 112,
        QAxis = 113,
        Rotational = 114,
        DAxis = 115,
        Linear = 116,
        TransferFunction = 117,
        Status = 118,
        FlickerPINST = 119,
        Jerk = 120,
        Velocity = 121,
        HRMSTripLen = 122,
        HRMSEven = 123,
        Acceleration = 124,
        TimeOffset = 125,
        Duration = 126,
        RVCDeltaUss = 127,
        THDTripLen = 128,
        RelativeHumidity = 129,
        RVCDeltaUmax = 130,
        HRMSOdd = 131,
        Temperature = 132,
        // 133 RESERVED
        // 134 RESERVED
        FrequencyHistogram = 135
    }

    /// <summary>
    /// Values run without gaps from 0 to 18; None at 0 is also what default(QuantityMeasured)
    /// gives, so an uninitialised field reads as None.
    /// </summary>
    public enum QuantityMeasured
    {
        // This value is not defined by the PQDIF specification
        None = 0,
        Voltage = 1,
        Current = 2,
        Power = 3,
        Energy = 4,
        Temperature = 5,
        Pressure = 6,
        Charge = 7,
        EField = 8,
        MField = 9,
        Velocity = 10,
        Bearing = 11,
        Force = 12,
        Torque = 13,
        Position = 14,
        FluxLinkage = 15,
        FluxDensity = 16,
        Status = 17,
        Humidity = 18
    }

    /// <summary>
    /// Values run without gaps from 0 to 13, with None as the zero default.
    /// </summary>
    public enum QuantityType
    {
        None = 0,
        WaveForm = 1,
        ValueLog = 2,
        Phasor = 3,
        Response = 4,
        Flash = 5,
        Histogram = 6,
        Histogram3D = 7,
        Cpf = 8,
        Xy = 9,
        MagnitudeDuration = 10,
        Xyz = 11,
        MagnitudeDurationTime = 12,
        MagnitudeDurationCount = 13
    }

    /// <summary>
    /// Numbering skips 4 and 5 (Cycles is 3, Volts is 6), so casting either of those integers gives
    /// an unnamed value rather than a unit.
    /// </summary>
    public enum QuantityUnit 
    {
        // This value is not defined by the PQDIF specification
        None = 0,
        Timestamp = 1,
        Seconds = 2,
        Cycles = 3,
        Volts = 6,
        Amps = 7,
        VA = 8,
        Watts = 9,
        Vars = 10,
        Ohms = 11,
        Siemens = 12,
        VoltsPerAmp = 13,
        Joules = 14,
        Hertz = 15,
        Celcius = 16,
        Degrees = 17,
        DB = 18,
        Percent = 19,
        PerUnit = 20,
        Samples = 21,
        VarHours = 22,
        WattHours = 23,
        VAHours = 24,
        MPS = 25,
        MPH = 26,
        Bars = 27,
        Pascals = 28,
        Newtons = 29,
        NewtonMeters = 30,
        RPM = 31,
        RadPerSecond = 32,
        Meters = 33,
        WeberTurns = 34,
        Teslas = 35,
        Webers = 36,
        VoltsPerVolt = 37,
        AmpsPerAmp = 38,
        AmpsPerVolt = 39,
        MPS2 = 40,
        MPS3 = 41,
        RadPerSecond2 = 42,
        RadPerSecond3 = 43
    }


    /// <summary>
    /// Each member's value equals its length in hours, so (int)SelectionPeriod.ThreeHours gives 3
    /// and (int)TwentyFourHours gives 24. There is no zero member, so default(SelectionPeriod) is 0
    /// and matches none of the names.
    /// </summary>
    public enum SelectionPeriod
    {
        OneHour = 1,
        ThreeHours = 3,
        TwelveHours = 12,
        TwentyFourHours = 24
    }

    /// <summary>
    /// Unknown at 0 is the default for an unset field; the other members are numbered 1 to 13 in
    /// listing order.
    /// </summary>
    public enum SeriesDefinitionField
    {
        Unknown = 0,
        HintDefaultDisplayId = 1,
        HintGreekPrefixId = 2,
        HintPreferredUnitsId = 3,
        ProbInterval = 4,
        ProbPercentile = 5,
        QuantityCharacteristicId = 6,
        QuantityResolutionId = 7,
        QuantitySignificantDigitsId = 8,
        QuantityUnitsId = 9,
        SeriesNominalQuantity = 10,
        StorageMethodId = 11,
        ValueTypeId = 12,
        ValueTypeName = 13
    }

    /// <summary>
    /// Unknown at 0 is the default; the trailing comma after SeriesValues is allowed in C# and
    /// changes nothing.
    /// </summary>
    public enum SeriesInstanceField
    {
        Unknown = 0,
        SeriesBaseQuantity = 1,
        SeriesOffset = 2,
        SeriesPhysicalType = 3,
        SeriesScale = 4,
        SeriesShareChannelIndex = 5,
        SeriesShareSeriesIndex = 6,
        SeriesValues = 7,
    }

    /// <summary>
    /// The values 1, 2 and 4 are the same numbers as StorageMethod's non-zero members, so casting
    /// between the two types by integer keeps the matching name. They are distinct bits, but there
    /// is no Flags attribute, so a combination such as Scaled | Increment (6) prints as "6". No
    /// member is 0, so the default value is unnamed.
    /// </summary>
    public enum SeriesMethod
    {
        Values = 1,
        Scaled = 2,
        Increment = 4
    }

    /// <summary>
    /// Values are mostly in listing order, but PhaseAngleAverage is placed beside the other
    /// phase-angle members with value 36. Its position in the source does not affect its number,
    /// and Enum.GetValues sorts by value, placing it last after RMS at 35.
    /// </summary>
    public enum SeriesValueType
    {
        None = 0,
        Value = 1,
        Time = 2,
        Minimum = 3,
        Maximum = 4,
        Average = 5,
        Instantaneous = 6,
        PhaseAngle = 7,
        PhaseAngleMinimum = 8,
        PhaseAngleMaximum = 9,
        /// <summary>
        /// Numbered 36, one past RMS, rather than following PhaseAngleMaximum at 9, since 10 onward
        /// are already taken.
        /// </summary>
        PhaseAngleAverage = 36,
        Area = 10,
        Latitude = 11,
        Duration = 12,
        Longitude = 13,
        Polarity = 14,
        Ellipse = 15,
        BinId = 16,
        BinHigh = 17,
        BinLow = 18,
        XBinHigh = 19,
        XBinLow = 20,
        YBinHigh = 21,
        YBinLow = 22,
        Count = 23,
        Transition = 24,
        Probability = 25,
        Interval = 26,
        Status = 27,
        P1 = 28,
        P5 = 29,
        P10 = 30,
        P90 = 31,
        P95 = 32,
        P99 = 33,
        Frequency = 34, // for RMS PQ recalculation
        RMS = 35, 
    }

    /// <summary>
    /// Values run without gaps from 0 to 7, with None as the zero default.
    /// </summary>
    public enum SettingPhysicalConnection
    {
        None = 0,
        SinglePhase = 1,
        TwoElementDelta = 2,
        WyeTwoVoltagesThreeCurrents = 3,
        WyeThreeVoltagesThreeCurrents = 4,
        DeltaThreeVoltagesThreeCurrents = 5,
        SplitSinglePhase = 6,
        TwoPhase = 7
    }

    /// <summary>
    /// Same 1, 2, 4 numbering as SeriesMethod, plus None at 0, so a default StorageMethod reads as
    /// None rather than as an unnamed value.
    /// </summary>
    public enum StorageMethod
    {
        None = 0,
        Values = 1,
        Scaled = 2,
        Increment = 4
    }

    /// <summary>
    /// Values run without gaps from 0 to 4, with None as the zero default.
    /// </summary>
    public enum TriggerMethod
    {
        None = 0,
        Channel = 1,
        Periodic = 2,
        External = 3,
        PeriodicStats = 4
    }

    /// <summary>
    /// Non-zero values are single bits (1, 2, 4, 8, 16), so an OR of them stays unique; Low | High
    /// gives 3, which has no name and, without a Flags attribute, prints as "3".
    /// </summary>
    public enum TriggerType
    {
        None = 0,
        Low = 1,
        High = 2,
        Rate = 4,
        Shape = 8,
        Other = 16
    }

    /// <summary>
    /// No member has an explicit value, so C# numbers them from 0 in listing order: None is 0 and
    /// the next member is 1. Inserting, removing or reordering a member shifts the number of every
    /// member after it, so stored integers would then map to different names; appending after the
    /// last member keeps all existing numbers.
    /// </summary>
    public enum Vendor
    {
        // This value is not defined by the PQDIF specification
        None,

        Satec,
        WPT,
        BMI,
        BPA,
        CESI,
        Cooper,
        DCG,
        Dranetz,
        EDF,
        Epri,
        Electrotek,
        Fluke,
        HydroQuebec,
        IEEE,
        KreissJohnson,
        Metrosonic,
        PML,
        PSI,
        PTI,
        PublicDomain,
        RPM,
        SquaredPowerlogic,
        Telog,
        PMI,
        Metone,
        Trinergi,
        GE,
        LEM,
        ACTL,
        Advantech,
        Elcom,
        Arbiter,
        Nexant,
        Metrum,
        LandisGyr,
        Hioki,
        Enernex,
        Emax,
        Elspec,
        PSL,
        Cesinel,
        SchneiderElectric,
        Ametek,
        AlpesTechnologies,
        AEberle,
        ElectroIndustries,
        UniPower,
        CamilleBauer,
        ORL,
        Socomec, 
        Siemens,
        SEL,
        Qualitrol,
        EDMI, 
        Eaton, 
        EntsoE,
        GMC,
        Megger,
        ABB,
        Ecamec,
        /// <summary>
        /// As the last member it has the highest implicit number; a new member added after it takes
        /// the next integer.
        /// </summary>
        SST
    }

    /// <summary>
    /// Values start at 1 with no zero member, so default(XDTransformerType) is 0 and matches
    /// neither PT nor CT.
    /// </summary>
    public enum XDTransformerType
    {
        PT = 1,
        CT = 2
    }
}
