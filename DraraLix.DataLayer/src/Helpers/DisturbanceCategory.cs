/*
 * Disturbance categories in a tree carried by their names. Each parent comes just before its
 * children.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum DisturbanceCategory
    {
        None = 0,
        /// <summary>
        /// Transient is 1, TransientImpulsive is 2 with its children at 3 to 5, and
        /// TransientOscillatory is 6 with its children at 7 to 9.
        /// </summary>
        Transient = 1,
        TransientImpulsive = 2,
        TransientImpulsiveNano = 3,
        TransientImpulsiveMicro = 4,
        TransientImpulsiveMilli = 5,
        TransientOscillatory = 6,
        TransientOscillatoryLowFreq = 7,
        TransientOscillatoryMedFreq = 8,
        TransientOscillatoryHighFreq = 9,
        /// <summary>
        /// ShortDuration starts at 10. Instant (11) has its children at 12 and 13, Momentary (14)
        /// at 15 to 17, and Temporary (18) at 19 to 21.
        /// </summary>
        ShortDuration = 10,
        ShortDurationInstant = 11,
        ShortDurationInstantSag = 12,
        ShortDurationInstantSwell = 13,
        ShortDurationMomentary = 14,
        ShortDurationMomentaryInterrupt = 15,
        ShortDurationMomentarySag = 16,
        ShortDurationMomentarySwell = 17,
        ShortDurationTemporary = 18,
        ShortDurationTemporaryInterrupt = 19,
        ShortDurationTemporarySag = 20,
        ShortDurationTemporarySwell = 21,
        /// <summary>
        /// LongDuration (22) has its children at 23 to 25. Then come three categories with no
        /// children, and WaveDistortion (29) with its children at 30 to 34.
        /// </summary>
        LongDuration = 22,
        LongDurationInterrupt = 23,
        LongDurationSag = 24,
        LongDurationSwell = 25,
        Imbalance = 26,
        PowerFrequencyVariation = 27,
        VoltageFluctuation = 28,
        WaveDistortion = 29,
        WaveDistortionDcOffset = 30,
        WaveDistortionHarmonic = 31,
        WaveDistortionInterHarmonic = 32,
        WaveDistortionNotching = 33,
        WaveDistortionNoise = 34
    }
}
