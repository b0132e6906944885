using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers {
    /// <summary>
    /// Represents an instrument type as the type identifier to be stored with PQDIF data.
    /// </summary>
    public class GuidInstrumentType : AbstractGuidEnum<InstrumentType> {
        #region [ Constructors ]

        /// <summary>
        /// Creates a new instance of <see cref="GuidInstrumentType"/>.
        /// </summary>
        public GuidInstrumentType() {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidInstrumentType"/> from the given <paramref name="guid"/>.
        /// </summary>
        public GuidInstrumentType(Guid guid)
            : base(guid) {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidInstrumentType"/> from the given <paramref name="type"/>.
        /// </summary>
        public GuidInstrumentType(InstrumentType type)
            : base(type) {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        /// <summary>
        /// Fills the GUID to instrument type dictionary.
        /// </summary>
        /// <param name="typeList">The dictionary to fill.</param>
        protected override void FillTypeList(Dictionary<Guid,InstrumentType> typeList) {
            #region [ Code ]

            typeList.Add(Guid.Empty, InstrumentType.None);
            typeList.Add(new Guid("{399E8D10-EC81-4ed9-B9C8-A9ABB09460D8}"), InstrumentType.ScopeRecorder);
            typeList.Add(new Guid("{6DC13E6C-00B6-4604-BAEE-7F699455BAAC}"), InstrumentType.FrequencyRecorder);
            typeList.Add(new Guid("{19E5C567-482A-4171-981F-0C5ED1557A05}"), InstrumentType.PowerQualityMeter);
            typeList.Add(new Guid("{83404D28-3CD1-406e-B1CC-6EBDFCDFA2B5}"), InstrumentType.VoltageRecorder);
            typeList.Add(new Guid("{52FAFD59-7153-4e3d-BEA7-D745C1E30C22}"), InstrumentType.SA);
            #endregion
        }

        #endregion [ Methods ]
    }
}
