using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers {
    /// <summary>
    /// Represents the series value type as the type identifier to be stored with PQDIF data.
    /// </summary>
    public class GuidSeriesValueType : AbstractGuidEnum<SeriesValueType> {
        #region [ Constructors ]

        /// <summary>
        /// Creates a new instance of <see cref="GuidSeriesValueType"/>.
        /// </summary>
        public GuidSeriesValueType() {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidSeriesValueType"/> from the given <paramref name="guid"/>.
        /// </summary>
        public GuidSeriesValueType(Guid guid)
            : base(guid) {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidSeriesValueType"/> from the given <paramref name="type"/>.
        /// </summary>
        public GuidSeriesValueType(SeriesValueType type)
            : base(type) {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        /// <summary>
        /// Fills the GUID to series value type dictionary.
        /// </summary>
        /// <param name="typeList">The dictionary to fill.</param>
        protected override void FillTypeList(Dictionary<Guid,SeriesValueType> typeList) {
            #region [ Code ]

            typeList.Add(Guid.Empty, SeriesValueType.None);
            typeList.Add(new Guid("{BC5E128A-F1E3-4a58-8C22-6E0916DC5868}"), SeriesValueType.Value);
            typeList.Add(new Guid("{C4441015-59AD-4089-B443-D6A2B91FA027}"), SeriesValueType.Time);
            typeList.Add(new Guid("{DEBD8A57-8CE0-43ee-85FA-8F33EE39D35D}"), SeriesValueType.Minimum);
            typeList.Add(new Guid("{E0BC92CA-CCB8-4913-85D5-FC366323F014}"), SeriesValueType.Maximum);
            typeList.Add(new Guid("{BE5F0071-46EF-46ac-8112-E55831F32137}"), SeriesValueType.Average);
            typeList.Add(new Guid("{1603776C-2D74-4c68-A815-4CFAD5383746}"), SeriesValueType.Instantaneous);
            typeList.Add(new Guid("{F310A795-5DC9-40af-9FB1-0A445DC11BC4}"), SeriesValueType.PhaseAngle);
            typeList.Add(new Guid("{D183A401-BE66-431d-ACA9-0F4A5F2935F6}"), SeriesValueType.PhaseAngleMinimum);
            typeList.Add(new Guid("{5177C417-A68F-4894-8742-2F836E669BC5}"), SeriesValueType.PhaseAngleMaximum);
            typeList.Add(new Guid("{47009A15-62CB-4c01-BF64-0AC9EFC86BB8}"), SeriesValueType.PhaseAngleAverage);
            typeList.Add(new Guid("{CDA0E94D-6E1E-4e39-9A2D-261CCC018CB4}"), SeriesValueType.Area);
            typeList.Add(new Guid("{60E881E3-F400-4b63-B939-AF563E733250}"), SeriesValueType.Latitude);
            typeList.Add(new Guid("{76CC90C1-E9DF-44ec-A091-2BE650A7B150}"), SeriesValueType.Duration);
            typeList.Add(new Guid("{007BFDF3-DCC5-41d6-8581-E89A4925FD79}"), SeriesValueType.Longitude);
            typeList.Add(new Guid("{BF3B7E26-AC76-4da2-A8F2-CE7FFEE49E93}"), SeriesValueType.Polarity);
            typeList.Add(new Guid("{7CBC26B7-C897-41aa-B01B-F1BD327204CF}"), SeriesValueType.Ellipse);
            typeList.Add(new Guid("{6CC90F59-8A77-45ae-9747-AC8874F388B2}"), SeriesValueType.BinId);
            typeList.Add(new Guid("{95D0BE7D-79BE-4e50-A72B-4DAFDF3F30BD}"), SeriesValueType.BinHigh);
            typeList.Add(new Guid("{930F617F-218C-46e0-BBB4-4C772C51676A}"), SeriesValueType.BinLow);
            typeList.Add(new Guid("{17C0FF38-3BF8-4d1b-9F35-A80F501C7EBB}"), SeriesValueType.XBinHigh);
            typeList.Add(new Guid("{23A75903-59A4-45a8-AB44-CE39FB4626A5}"), SeriesValueType.XBinLow);
            typeList.Add(new Guid("{E3D0F49A-BBD2-4189-A076-38B096979951}"), SeriesValueType.YBinHigh);
            typeList.Add(new Guid("{E18F4A05-B05D-40bc-86BF-3740CAEDD10D}"), SeriesValueType.YBinLow);
            typeList.Add(new Guid("{45A41AEB-EC82-4d3b-8CF7-9B5C2662EE35}"), SeriesValueType.Count);
            typeList.Add(new Guid("{78071735-97D2-4a2a-9170-3AD22D659D7E}"), SeriesValueType.Transition);
            typeList.Add(new Guid("{8250E955-5773-444d-980E-21476F2FCD3D}"), SeriesValueType.Probability);
            typeList.Add(new Guid("{3DE4571C-3950-4e56-B426-F1DD4D18DCB3}"), SeriesValueType.Interval);
            typeList.Add(new Guid("{AD81A833-431E-46a5-A92E-D10C5A01CFB3}"), SeriesValueType.Status);
            typeList.Add(new Guid("{B9D8DFB1-1160-4455-A3CB-73C2083080B4}"), SeriesValueType.P1);
            typeList.Add(new Guid("{3F44300A-BBB7-4f12-97D1-5FA07F3D90F0}"), SeriesValueType.P5);
            typeList.Add(new Guid("{1DCB53A4-B2E9-427f-9905-A7071059F0EF}"), SeriesValueType.P10);
            typeList.Add(new Guid("{5C748FDD-60F3-494c-8B5D-A39CDA6DCDAC}"), SeriesValueType.P90);
            typeList.Add(new Guid("{E7FC19D4-C788-4eb4-9AE1-19CEBD51E597}"), SeriesValueType.P95);
            typeList.Add(new Guid("{B61D67DF-C30C-4235-AD8C-AF3784EE693A}"), SeriesValueType.P99);
            typeList.Add(new Guid("{538D0D1D-1175-4db7-9C92-F3D08196ECCB}"), SeriesValueType.Frequency);
            typeList.Add(new Guid("{7EDE37F4-046C-4068-9716-52915BD8CD51}"), SeriesValueType.RMS);
            #endregion
        }

        #endregion [ Methods ]
    }
}
