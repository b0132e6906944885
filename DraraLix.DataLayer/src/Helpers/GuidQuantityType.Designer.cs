using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers {
    /// <summary>
    /// Represents the quantity type as the type identifier to be stored with PQDIF data.
    /// </summary>
    public class GuidQuantityType : AbstractGuidEnum<QuantityType> {
        #region [ Constructors ]

        /// <summary>
        /// Creates a new instance of <see cref="GuidQuantityType"/>.
        /// </summary>
        public GuidQuantityType() {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidQuantityType"/> from the given <paramref name="guid"/>.
        /// </summary>
        public GuidQuantityType(Guid guid)
            : base(guid) {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidQuantityType"/> from the given <paramref name="type"/>.
        /// </summary>
        public GuidQuantityType(QuantityType type)
            : base(type) {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        /// <summary>
        /// Fills the GUID to quantity type dictionary.
        /// </summary>
        /// <param name="typeList">The dictionary to fill.</param>
        protected override void FillTypeList(Dictionary<Guid,QuantityType> typeList) {
            #region [ Code ]

            typeList.Add(Guid.Empty, QuantityType.None);
            typeList.Add(new Guid("{41B57C36-DC13-493e-8C49-64A0EA1CDF65}"), QuantityType.WaveForm);
            typeList.Add(new Guid("{B59358E6-23D4-4ccc-9DE8-AC2B32C0DB10}"), QuantityType.ValueLog);
            typeList.Add(new Guid("{AE701D22-08E3-4582-9450-5480B14987DB}"), QuantityType.Phasor);
            typeList.Add(new Guid("{ADAFB76B-F54F-4108-8436-F6D90A69F69B}"), QuantityType.Response);
            typeList.Add(new Guid("{16552719-17E7-47e5-932F-6EBBA82BF357}"), QuantityType.Flash);
            typeList.Add(new Guid("{E0FEE230-AF2D-48c9-943A-9BF7A255DA38}"), QuantityType.Histogram);
            typeList.Add(new Guid("{E37816DB-85EA-4b12-9015-4F166FF08932}"), QuantityType.Histogram3D);
            typeList.Add(new Guid("{35751E8B-2FE5-45fe-AAE4-165A15820F3E}"), QuantityType.Cpf);
            typeList.Add(new Guid("{326D4E95-AB53-4140-9812-A26439E163DD}"), QuantityType.Xy);
            typeList.Add(new Guid("{FF2E449A-273A-4cfb-B69E-3026A5658E49}"), QuantityType.MagnitudeDuration);
            typeList.Add(new Guid("{ABCB6C46-C2DF-44de-BC96-94D8A20A40F1}"), QuantityType.Xyz);
            typeList.Add(new Guid("{416DB6D7-2E40-4b79-B59F-523DC23CBCE6}"), QuantityType.MagnitudeDurationTime);
            typeList.Add(new Guid("{83E1B2DB-63AC-4ef9-8840-5107DA3F4374}"), QuantityType.MagnitudeDurationCount);
            #endregion
        }

        #endregion [ Methods ]
    }
}
