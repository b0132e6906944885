using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers {
    /// <summary>
    /// Represents the disturbance category as the type identifier to be stored with PQDIF data.
    /// </summary>
    public class GuidDisturbanceCategory : AbstractGuidEnum<DisturbanceCategory> {
        #region [ Constructors ]

        /// <summary>
        /// Creates a new instance of <see cref="GuidDisturbanceCategory"/>.
        /// </summary>
        public GuidDisturbanceCategory() {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidDisturbanceCategory"/> from the given <paramref name="guid"/>.
        /// </summary>
        public GuidDisturbanceCategory(Guid guid)
            : base(guid) {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidDisturbanceCategory"/> from the given <paramref name="category"/>.
        /// </summary>
        public GuidDisturbanceCategory(DisturbanceCategory category)
            : base(category) {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        /// <summary>
        /// Fills the GUID to disturbance category dictionary.
        /// </summary>
        /// <param name="typeList">The dictionary to fill.</param>
        protected override void FillTypeList(Dictionary<Guid,DisturbanceCategory> typeList) {
            #region [ Code ]

            typeList.Add(Guid.Empty, DisturbanceCategory.None);
            typeList.Add(new Guid("{895CB9A2-7B0D-4e92-BE81-96E14DEE21D4}"), DisturbanceCategory.None);
            typeList.Add(new Guid("{C1C264B3-4D7E-4639-B5A6-B043A0A351DC}"), DisturbanceCategory.Transient);
            typeList.Add(new Guid("{47638B42-B45F-424a-8C8E-93F688C10163}"), DisturbanceCategory.TransientImpulsive);
            typeList.Add(new Guid("{C8133E6C-C1C1-4de3-B274-03BF55B5EB35}"), DisturbanceCategory.TransientImpulsiveNano);
            typeList.Add(new Guid("{E14C4191-24EB-4c19-AA44-C342F3DD85C8}"), DisturbanceCategory.TransientImpulsiveMicro);
            typeList.Add(new Guid("{76C9138D-939F-4ebf-9EC1-D7A49C5D4AC7}"), DisturbanceCategory.TransientImpulsiveMilli);
            typeList.Add(new Guid("{3991C524-E195-48c8-87EB-906A5C380820}"), DisturbanceCategory.TransientOscillatory);
            typeList.Add(new Guid("{FBC35E83-010A-4e54-B643-E91415D57710}"), DisturbanceCategory.TransientOscillatoryLowFreq);
            typeList.Add(new Guid("{561E564A-C874-4869-92A9-2FE46BAD824A}"), DisturbanceCategory.TransientOscillatoryMedFreq);
            typeList.Add(new Guid("{C00243C7-F8D9-4c05-B580-4B80FA42D62D}"), DisturbanceCategory.TransientOscillatoryHighFreq);
            typeList.Add(new Guid("{78748BA2-309C-4daa-9CEC-BE4B9A4165C2}"), DisturbanceCategory.ShortDuration);
            typeList.Add(new Guid("{D2525D53-a8CC-4cb3-98F1-AAD7EEB37C67}"), DisturbanceCategory.ShortDurationInstant);
            typeList.Add(new Guid("{087DBD0D-6F1F-48a3-A58B-CED4B12809B1}"), DisturbanceCategory.ShortDurationInstantSag);
            typeList.Add(new Guid("{27697AEC-1C62-4fc9-86F9-BD0E679B757F}"), DisturbanceCategory.ShortDurationInstantSwell);
            typeList.Add(new Guid("{114915D3-7F7A-4f0b-A991-13AAC89D2A6F}"), DisturbanceCategory.ShortDurationMomentary);
            typeList.Add(new Guid("{615B03BB-F027-493d-8A4F-BE868204CA2F}"), DisturbanceCategory.ShortDurationMomentaryInterrupt);
            typeList.Add(new Guid("{2E00784F-4782-4c58-9070-881390E09682}"), DisturbanceCategory.ShortDurationMomentarySag);
            typeList.Add(new Guid("{48C6B08E-18C2-46ed-9E59-BC92A3F2B5EC}"), DisturbanceCategory.ShortDurationMomentarySwell);
            typeList.Add(new Guid("{F8040D96-E3F8-4c68-BC93-B48A7205F1AF}"), DisturbanceCategory.ShortDurationTemporary);
            typeList.Add(new Guid("{EF967E26-645C-4495-A518-B505AA2E3C02}"), DisturbanceCategory.ShortDurationTemporaryInterrupt);
            typeList.Add(new Guid("{94DE3F4B-4644-4d6a-A72E-D59926485CC5}"), DisturbanceCategory.ShortDurationTemporarySag);
            typeList.Add(new Guid("{0EACA371-69E3-4ce0-A938-548C2D6DC37D}"), DisturbanceCategory.ShortDurationTemporarySwell);
            typeList.Add(new Guid("{8204C404-55C9-4ae0-9114-D9523BE3486C}"), DisturbanceCategory.LongDuration);
            typeList.Add(new Guid("{F6A5105E-BB14-44fe-85C4-49819BBD2CDF}"), DisturbanceCategory.LongDurationInterrupt);
            typeList.Add(new Guid("{09EBF981-DB24-4a2d-8CEB-506CA06DC8F3}"), DisturbanceCategory.LongDurationSag);
            typeList.Add(new Guid("{B77B3C24-B71A-4a10-AA40-BB3AB21F4ACC}"), DisturbanceCategory.LongDurationSwell);
            typeList.Add(new Guid("{82CA7A8F-8859-4f67-B8B3-E6F91D9CF0A1}"), DisturbanceCategory.Imbalance);
            typeList.Add(new Guid("{C0B9249B-126E-46c8-9164-367AF96B06E2}"), DisturbanceCategory.PowerFrequencyVariation);
            typeList.Add(new Guid("{E02BB0DB-A0C3-4e97-B64F-B09DB71AC56C}"), DisturbanceCategory.VoltageFluctuation);
            typeList.Add(new Guid("{7C24D097-3841-4e86-AB15-CA6C36E4E782}"), DisturbanceCategory.WaveDistortion);
            typeList.Add(new Guid("{A7F5DFE6-87BC-4ab6-8492-62D852CB35D0}"), DisturbanceCategory.WaveDistortionDcOffset);
            typeList.Add(new Guid("{F2DA155B-8923-4960-AEF2-7B2535DC4173}"), DisturbanceCategory.WaveDistortionHarmonic);
            typeList.Add(new Guid("{CC2DE7DB-2A08-43a3-A496-E4186B4AA79D}"), DisturbanceCategory.WaveDistortionInterHarmonic);
            typeList.Add(new Guid("{21B04F0A-9E83-4f8a-A4D8-C122FBAAB391}"), DisturbanceCategory.WaveDistortionNotching);
            typeList.Add(new Guid("{CF7A7DAB-7F3D-4185-A94B-99071A94D406}"), DisturbanceCategory.WaveDistortionNoise);
            #endregion
        }

        #endregion [ Methods ]
    }
}
