using System.Collections.Generic;
using DraraLix.Common.Helpers;

namespace DraraLix.PowerQuality.Classes
{
    /// <summary>
    /// Points of a source's events for the ITIC plot, as (duration in s, voltage in %): sags up to
    /// 10 ms, longer sags and swells; the ITIC curve's limits come from the graph helper.
    /// </summary>
    public class IticList
    {
        public IticList()
        {
            Times10MsList = new List<KeyValuePair<double, double>>();
            Times200MsList = new List<KeyValuePair<double, double>>();
            SwellList = new List<KeyValuePair<double, double>>();
        }

        public List<KeyValuePair<double, double>> Times10MsList { get; private set; }
        public List<KeyValuePair<double, double>> Times200MsList { get; private set; }
        public List<KeyValuePair<double, double>> SwellList { get; private set; }

        public static List<KeyValuePair<double, double?>> CreateUpperIticLimits()
        {
            return GraphHelper.GetUpperIticLimits();
        }

        public static List<KeyValuePair<double, double?>> CreateLowerIticLimits()
        {
            return GraphHelper.GetLowerIticLimits();
        }
    }
}
