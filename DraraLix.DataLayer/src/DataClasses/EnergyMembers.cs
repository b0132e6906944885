// Members the energy management module (002) reads under its own names.
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Channel
    {
        /// <summary>
        /// A cost-centre (energy) meter channel: one of the P, Q or S tariff counters (121 to 324), the
        /// meter range the energy reports convert to kW (DataBuilder).
        /// </summary>
        [NotMapped] public bool IsCostCenterMeter { get { return ChannelTypeValue > 120 && ChannelTypeValue < 325; } }
    }
}
