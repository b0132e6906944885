/*
 * Maps Guid keys to Vendor values for AbstractGuidEnum. The constructors pass nothing, a Guid or a
 * Vendor to the base. FillTypeList adds 63 entries in source order: Guid.Empty and one parsed Guid
 * both map to None, and each other Vendor appears under exactly one parsed Guid. A bad string or a
 * repeated Guid stops the fill, and the partial dictionary is logged before the exception is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidVendor : AbstractGuidEnum<Vendor>
    {
        public GuidVendor()
        {
        }
        
        public GuidVendor(Guid guid)
            : base(guid)
        {
        }

        /// <summary>
        /// The Vendor argument goes to the base class as is. Vendor.None matches two keys in the
        /// table built below.
        /// </summary>
        public GuidVendor(Vendor vendor)
            : base(vendor)
        {
        }
        
        protected override void FillTypeList(Dictionary<Guid, Vendor> typeList)
        {
        	try
        	{
	            // The all-zero Guid maps to None, so an empty key resolves to None like the parsed
	            // key on the next line.
	            typeList.Add(Guid.Empty, Vendor.None);
	            // This is a second key for None, so the table is not one-to-one: 63 keys map to 62
	            // distinct Vendor values. If this string parsed to Guid.Empty, Add would throw
	            // ArgumentException, because that key was just added.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66021)), Vendor.None);
	            // From here on, each vendor is keyed by new Guid over the string for its own id.
	            // FormatException from the parse or ArgumentException from Add ends the fill at
	            // that line.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66177)), Vendor.Satec);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66331)), Vendor.WPT);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66485)), Vendor.BMI);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66641)), Vendor.BPA);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66797)), Vendor.CESI);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(66953)), Vendor.Cooper);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(67109)), Vendor.DCG);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(67265)), Vendor.Dranetz);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(67421)), Vendor.EDF);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(67577)), Vendor.Epri);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(67733)), Vendor.Electrotek);
	            // Entries added before a failure remain. For example, if the Fluke Add throws, the
	            // dictionary holds 13 entries, from the Guid.Empty entry through Electrotek.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(67889)), Vendor.Fluke);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68045)), Vendor.HydroQuebec);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68201)), Vendor.IEEE);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68357)), Vendor.KreissJohnson);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68513)), Vendor.Metrosonic);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68669)), Vendor.PML);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68825)), Vendor.PSI);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(68981)), Vendor.PTI);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(69137)), Vendor.PublicDomain);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(69293)), Vendor.RPM);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(69449)), Vendor.SquaredPowerlogic);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(69605)), Vendor.Telog);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(69761)), Vendor.PMI);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(69915)), Vendor.Metone);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70071)), Vendor.Trinergi);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70223)), Vendor.GE);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70377)), Vendor.LEM);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70531)), Vendor.ACTL);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70685)), Vendor.Advantech);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70843)), Vendor.Elcom);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(70999)), Vendor.Arbiter);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(71165)), Vendor.Nexant);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(71331)), Vendor.Metrum);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(71497)), Vendor.LandisGyr);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(71663)), Vendor.Hioki);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(71829)), Vendor.Enernex);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(71995)), Vendor.Emax);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(72161)), Vendor.Elspec);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(72327)), Vendor.PSL);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(72493)), Vendor.Cesinel);
	            // The ids keep rising here, but the gaps vary, for example 184 up to
	            // SchneiderElectric against 166 or 162 elsewhere. Only the distinctness of the
	            // parsed Guids matters to Add.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(72655)), Vendor.SchneiderElectric);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(72839)), Vendor.Ametek);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(73005)), Vendor.AlpesTechnologies);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(73171)), Vendor.AEberle);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(73337)), Vendor.ElectroIndustries);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(73503)), Vendor.UniPower);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(73669)), Vendor.CamilleBauer);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(73835)), Vendor.ORL);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(74001)), Vendor.Socomec);
	            // Siemens through Ecamec use ids spaced 184 apart. Each parsed Guid must differ
	            // from every key added before it.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(74185)), Vendor.Siemens);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(74369)), Vendor.SEL);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(74553)), Vendor.Qualitrol);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(74737)), Vendor.EDMI);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(74921)), Vendor.Eaton);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(75105)), Vendor.EntsoE);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(75289)), Vendor.GMC);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(75473)), Vendor.Megger);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(75657)), Vendor.ABB);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(75841)), Vendor.Ecamec);
	            // This is the last entry, so a complete fill leaves 63 keys in the dictionary.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(76025)), Vendor.SST);
            }
        	catch(Exception ex)
        	{
        		// The log receives the exception, this instance and the partly filled dictionary.
        		// Then throw; passes the same exception up with its original stack trace.
        		ExceptionLogger.LogException(ex, this, typeList);
        		throw;
        	}
        }
    }
}
