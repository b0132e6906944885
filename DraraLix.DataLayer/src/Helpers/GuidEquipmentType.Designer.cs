using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers {
    /// <summary>
    /// Represents an equipment type as the type identifier to be stored with PQDIF data.
    /// </summary>
    public class GuidEquipmentType : AbstractGuidEnum<EquipmentType> {
        #region [ Constructors ]

        /// <summary>
        /// Creates a new instance of <see cref="GuidEquipmentType"/>.
        /// </summary>
        public GuidEquipmentType() {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidEquipmentType"/> from the given <paramref name="guid"/>.
        /// </summary>
        public GuidEquipmentType(Guid guid)
            : base(guid) {
        }

        /// <summary>
        /// Creates a new instance of <see cref="GuidEquipmentType"/> from the given <paramref name="type"/>.
        /// </summary>
        public GuidEquipmentType(EquipmentType type)
            : base(type) {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        /// <summary>
        /// Fills the GUID to equipment type dictionary.
        /// </summary>
        /// <param name="typeList">The dictionary to fill.</param>
        protected override void FillTypeList(Dictionary<Guid,EquipmentType> typeList) {
            #region [ Code ]

            typeList.Add(Guid.Empty, EquipmentType.None);
            typeList.Add(new Guid("{9C53FD8F-B222-434A-9B74-6A34C4FE89A9}"), EquipmentType.WPT_5530);
            typeList.Add(new Guid("{3DE00731-32D1-4bd8-8A07-71ACD8443242}"), EquipmentType.WPT_5540);
            typeList.Add(new Guid("{6C9F6F45-05F4-4d53-A26D-356E7254D6D2}"), EquipmentType.BMI_3100);
            typeList.Add(new Guid("{472D9DCA-7D7F-4281-BD06-0E674473540F}"), EquipmentType.BMI_7100);
            typeList.Add(new Guid("{3F56075A-7DE9-4fcd-BBBF-D83BA128BC1D}"), EquipmentType.BMI_8010);
            typeList.Add(new Guid("{D44B80F7-B8D2-4a6a-A07C-D49C93A5920A}"), EquipmentType.BMI_8020);
            typeList.Add(new Guid("{EB540099-23E3-437a-B3EE-CAA070FC3FC5}"), EquipmentType.BMI_9010);
            typeList.Add(new Guid("{BF0394A8-8198-4da0-870F-865B7000046D}"), EquipmentType.Cooper_VHARM);
            typeList.Add(new Guid("{D1F8BD3A-7891-49da-A9D3-7BA77B0E114E}"), EquipmentType.Cooper_VFLICKER);
            typeList.Add(new Guid("{F27979F2-066B-44e8-BD07-6A50FC386B79}"), EquipmentType.DCG_EMTP);
            typeList.Add(new Guid("{AA66B897-2DC6-4845-9EF7-7305C4DD8616}"), EquipmentType.Dranetz_656);
            typeList.Add(new Guid("{4288CEA3-E80A-419c-9AC1-1102E71BF9D1}"), EquipmentType.Dranetz_658);
            typeList.Add(new Guid("{C892FD73-055B-41bc-A29D-790896620CAA}"), EquipmentType.ETK_Testprogram);
            typeList.Add(new Guid("{7BF652F4-E7D6-4823-92C7-21B9498DBED2}"), EquipmentType.Dranetz_8000);
            typeList.Add(new Guid("{6BA98E6A-4C64-4ccd-9351-28B7A3BDA212}"), EquipmentType.ETK_PQDIFEditor);
            typeList.Add(new Guid("{A6F4CA6C-7C93-4243-8F9F-3846B1A82D30}"), EquipmentType.ETK_Pass);
            typeList.Add(new Guid("{95B1B4BB-4859-4046-AA69-9141A2BD320F}"), EquipmentType.ETK_SuperHarm);
            typeList.Add(new Guid("{0351CBC9-FC06-4be4-B56A-2D462396F70A}"), EquipmentType.ETK_SuperTran);
            typeList.Add(new Guid("{33CF9F97-6446-4511-BC46-EC5AB67983A5}"), EquipmentType.ETK_Top);
            typeList.Add(new Guid("{13914BD0-5346-46ae-9F2A-82EBB579F7F4}"), EquipmentType.ETK_PQView);
            typeList.Add(new Guid("{9DD3C43C-D13C-4af5-B4AC-24E43CCDA070}"), EquipmentType.ETK_Harmoni);
            typeList.Add(new Guid("{70CD9C35-4330-4294-B9B9-A532465700FF}"), EquipmentType.Fluke_CUR);
            typeList.Add(new Guid("{0780243F-7CF3-4f35-A6DA-12E7B89F72E0}"), EquipmentType.IEEE_Comtrade);
            typeList.Add(new Guid("{3D76BD3A-4FA1-486f-9354-BC6B89409CD7}"), EquipmentType.Fluke_F41);
            typeList.Add(new Guid("{E4A89AD5-15F1-4d44-A038-33AE66F31B3F}"), EquipmentType.PublicDomain_ATP);
            typeList.Add(new Guid("{B4071AE7-7AA1-49ba-B952-6F56958EB2C5}"), EquipmentType.Metrosonic_M1);
            typeList.Add(new Guid("{D880C660-D82A-4d11-8768-D768F9315192}"), EquipmentType.SQD_SMS);
            typeList.Add(new Guid("{413E546B-29E0-4de2-AB03-8717DFDBB63C}"), EquipmentType.Telog_M1);
            typeList.Add(new Guid("{69581664-5E54-40cd-BB4E-771519C90D3F}"), EquipmentType.PML_3710);
            typeList.Add(new Guid("{C92CB4DA-7FBD-49cf-B57C-CBD3E9006B33}"), EquipmentType.PML_3720);
            typeList.Add(new Guid("{7B4DB3F2-668D-4d43-B08A-331036AF1F88}"), EquipmentType.PML_3800);
            typeList.Add(new Guid("{7FBFC3E5-702F-46ad-9C71-D2D37305E62B}"), EquipmentType.PML_7300);
            typeList.Add(new Guid("{DEFC08F5-989E-47b6-BC14-DC1035B7B4F4}"), EquipmentType.PML_7700);
            typeList.Add(new Guid("{78474AD4-DE30-46ec-9ED4-F14C09996520}"), EquipmentType.PML_VIP);
            typeList.Add(new Guid("{ACD8C83B-22EA-4540-9F4B-F11CDCEE5F6C}"), EquipmentType.PML_Logserver);
            typeList.Add(new Guid("{AC9C1F2D-1647-420d-A363-A28753867645}"), EquipmentType.Metone_ELT15);
            typeList.Add(new Guid("{AD334303-6B74-4fd6-98F0-E1A9D45D4FB1}"), EquipmentType.PMI_Scanner);
            typeList.Add(new Guid("{1D2AF90C-AD8E-4d72-A3A3-81799EF05709}"), EquipmentType.Advantech_ADAM4017);
            typeList.Add(new Guid("{DA4B9237-BACB-4860-8ABC-27067B65054A}"), EquipmentType.ETK_DSS);
            typeList.Add(new Guid("{89C5B2E9-3248-4016-A7BE-8363A46A3973}"), EquipmentType.Advantech_ADAM4018);
            typeList.Add(new Guid("{4A9AE930-CA88-4f87-9DD5-6547D9C46AF6}"), EquipmentType.Advantech_ADAM4018M);
            typeList.Add(new Guid("{2C2A3E2A-0090-40db-990A-DED53CAC005E}"), EquipmentType.Advantech_ADAM4052);
            typeList.Add(new Guid("{3BC118AD-4374-4c65-815F-30D1547DDA18}"), EquipmentType.BMI_8800);
            typeList.Add(new Guid("{AD835921-841D-48d8-9C9E-A4117485BC9F}"), EquipmentType.Trinergi_PQM);
            typeList.Add(new Guid("{BD319DB5-DCFA-43a9-ACE0-07D19AF7A611}"), EquipmentType.Medcal);
            typeList.Add(new Guid("{D807912E-6870-403b-9B87-E807A2958CC0}"), EquipmentType.GE_KV);
            typeList.Add(new Guid("{2FABBB3A-C075-43b7-8C30-FA127B6659A0}"), EquipmentType.GE_KV2);
            typeList.Add(new Guid("{9E4ABC0C-2B7D-428d-9948-99BED3A102DB}"), EquipmentType.Acumentrics_Control);
            typeList.Add(new Guid("{10D0F620-6BD6-4294-8162-2313365DCCB5}"), EquipmentType.ETK_TextPqdif);
            typeList.Add(new Guid("{2291ED48-9AC7-49e1-8DFA-D3E1847ED879}"), EquipmentType.ETK_PQWeb);
            typeList.Add(new Guid("{DAB2A3DE-59CC-4a79-B16E-B10071129281}"), EquipmentType.QWave_PowerDistribution);
            typeList.Add(new Guid("{D689760E-E4B9-461e-AE03-2B623AACDA80}"), EquipmentType.QWave_PowerTransmission);
            typeList.Add(new Guid("{00FC5525-3AF8-4efd-8D47-0DE890D241D6}"), EquipmentType.QWave_Micro);
            typeList.Add(new Guid("{9503247C-3158-4abe-8D2D-2C92DBD80B72}"), EquipmentType.QWave_Twin);
            typeList.Add(new Guid("{F14A0D48-5A49-4251-B404-B51F72835A40}"), EquipmentType.QWave_Premium);
            typeList.Add(new Guid("{C8E445C0-8088-4c08-8ADB-2AD20B1F7399}"), EquipmentType.QWave_Light);
            typeList.Add(new Guid("{5F3827EC-2CD6-49a9-A677-256B101BF7E3}"), EquipmentType.QWave_Nomad);
            typeList.Add(new Guid("{76A52B92-6307-48df-9F07-4074B1DD705C}"), EquipmentType.Ewon_4000);
            typeList.Add(new Guid("{E6864693-0F7F-4b1e-9D16-B77ED9F9EDF7}"), EquipmentType.Qualimetre);
            typeList.Add(new Guid("{4B6E1AE7-4E31-4e55-968A-EC5EE44AD010}"), EquipmentType.LEM_Analyst3Q);
            typeList.Add(new Guid("{5DA188F2-FA00-4e6b-A10F-386AE11E2313}"), EquipmentType.LEM_Analyst1Q);
            typeList.Add(new Guid("{7F4BE896-1101-452d-95D0-DC28F89482EA}"), EquipmentType.LEM_Analyst2050);
            typeList.Add(new Guid("{BDAE1239-50DB-440d-800D-21DFCC50984D}"), EquipmentType.LEM_Analyst2060);
            typeList.Add(new Guid("{BFEC29EE-12F8-4a71-9AA9-8F478356DDD5}"), EquipmentType.LEM_Midget200);
            typeList.Add(new Guid("{EADFA620-C43E-43aa-94E1-829A898FCAFC}"), EquipmentType.LEM_MBX300);
            typeList.Add(new Guid("{12F6BD94-DCE3-40e1-9E6B-CFA36F364C52}"), EquipmentType.LEM_MBX800);
            typeList.Add(new Guid("{4779DB33-3EA7-42ec-9A75-70D0E4153C9F}"), EquipmentType.LEM_MBX601);
            typeList.Add(new Guid("{24CB2FFB-B5FF-4c2d-9407-6770F6E181B7}"), EquipmentType.LEM_MBX602);
            typeList.Add(new Guid("{53D8851D-4871-4c06-817D-FDC6E01C2CCF}"), EquipmentType.LEM_MBX603);
            typeList.Add(new Guid("{D6B2B11F-D6DC-424c-9DA7-45F1DA8FBA2A}"), EquipmentType.LEM_MBX686);
            typeList.Add(new Guid("{2E344A0B-E677-45d2-B71B-223585EEA9E0}"), EquipmentType.LEM_PERMA701);
            typeList.Add(new Guid("{B01C2A00-001A-42dd-80E4-F08B8125ED83}"), EquipmentType.LEM_PERMA702);
            typeList.Add(new Guid("{075CE0B5-CA03-4bf9-9DD3-1046DE63A212}"), EquipmentType.LEM_PERMA705);
            typeList.Add(new Guid("{26F063C6-F3A8-44ee-8907-892A40885B03}"), EquipmentType.LEM_PERMA706);
            typeList.Add(new Guid("{07D0E95B-81D6-47c3-B5DF-385678FC9508}"), EquipmentType.LEM_QWaveMicro);
            typeList.Add(new Guid("{ADF8F788-CC75-43c3-9C47-EDEF7E97F7CD}"), EquipmentType.LEM_QWaveNomad);
            typeList.Add(new Guid("{B51F69FA-6B4A-4582-845A-599E0ABEBA7E}"), EquipmentType.LEM_QWaveLight);
            typeList.Add(new Guid("{F536E5B8-4BE3-4aaa-9D73-BC6CF5C76071}"), EquipmentType.LEM_QWaveTwin);
            typeList.Add(new Guid("{DED57341-7F8D-40fa-A867-748AD32A35B5}"), EquipmentType.LEM_QWavePowerDisribution);
            typeList.Add(new Guid("{F1F56A07-83D5-4ea5-BAEF-BF45698EFCBC}"), EquipmentType.LEM_QWavePremium);
            typeList.Add(new Guid("{D1437DBD-3154-487a-9F97-F61566EA1122}"), EquipmentType.LEM_QWavePowerTransport);
            typeList.Add(new Guid("{99AAF41B-4681-4d84-87C8-A977B8240A05}"), EquipmentType.LEM_TopasLT);
            typeList.Add(new Guid("{06410D43-3449-4849-8D68-1D563D8D6AC8}"), EquipmentType.LEM_Topas1000);
            typeList.Add(new Guid("{317B8FE9-E532-4910-ACFB-18192AABD436}"), EquipmentType.LEM_Topas1019);
            typeList.Add(new Guid("{EDF5241D-DF30-4d2b-9000-A8544DAA24C3}"), EquipmentType.LEM_Topas1020);
            typeList.Add(new Guid("{92364F5A-913E-4b9a-B15B-18A6E7E55AE0}"), EquipmentType.LEM_Topas1040);
            typeList.Add(new Guid("{7432C7ED-8047-4f68-8071-0C6AF4A5B4AD}"), EquipmentType.LEM_BEN5000);
            typeList.Add(new Guid("{C85A67A9-E9E9-40f2-B1B4-166FB7E078C3}"), EquipmentType.LEM_BEN6000);
            typeList.Add(new Guid("{98CE0375-F816-4545-954A-8D1622212156}"), EquipmentType.LEM_EWave);
            typeList.Add(new Guid("{9587538B-17E1-46f5-9EBE-DD112F1EE3AF}"), EquipmentType.LEM_Ewon4000);
            typeList.Add(new Guid("{8754CF69-A0FC-4ec1-8EAA-C2D9DF6F4B8E}"), EquipmentType.WPT_5510);
            typeList.Add(new Guid("{D6FABFD8-0C79-4c27-BE28-0B3D51F64D35}"), EquipmentType.WPT_5520);
            typeList.Add(new Guid("{8D3E38DF-C71B-4441-98E4-8CE3FB319998}"), EquipmentType.WPT_5530T);
            typeList.Add(new Guid("{057DFC77-786B-4a7c-8CD6-2B679C67AE60}"), EquipmentType.WPT_5560);
            typeList.Add(new Guid("{81C79223-A3D3-496c-802B-59F3A8129ED0}"), EquipmentType.WPT_5590);
            typeList.Add(new Guid("{3B9EC2C2-8A7F-45c3-A7FD-8FB6B742DC55}"), EquipmentType.ETK_NodeCenter);
            typeList.Add(new Guid("{76C5F6B0-EE9D-4ded-8E8F-286985DCAF90}"), EquipmentType.WPT_DranView);
            typeList.Add(new Guid("{C0D06902-33E0-4369-A241-005FDE92F3FB}"), EquipmentType.Advantech_ADAM5017);
            typeList.Add(new Guid("{BB85ABAC-F33E-4803-91A6-5A9B134F6E0A}"), EquipmentType.Advantech_ADAM5018);
            typeList.Add(new Guid("{55B8A285-22B7-46e3-B863-8F114D46A32A}"), EquipmentType.Advantech_ADAM5080);
            typeList.Add(new Guid("{E7EE7091-03A3-48ed-85C5-6C4A29EEDBC9}"), EquipmentType.Advantech_ADAM5052);
            typeList.Add(new Guid("{99E586AF-CE28-4b76-B1E5-DD3B719B03B4}"), EquipmentType.Advantech_ADAM4050);
            typeList.Add(new Guid("{4F6B47EA-ECF8-4c08-AAB8-D6BDC1FE5B8D}"), EquipmentType.Advantech_ADAM4053);
            typeList.Add(new Guid("{CF22F7D0-4A82-4571-98F9-5DCD1A82AEDF}"), EquipmentType.Advantech_ADAM4080);
            typeList.Add(new Guid("{DAF5A1D1-B698-44e4-AC95-8E0AC272E177}"), EquipmentType.Advantech_ADAM5050);
            typeList.Add(new Guid("{B519D9D0-C033-4fa4-A631-2A7DF793A144}"), EquipmentType.Advantech_ADAM5051);
            typeList.Add(new Guid("{C6041EE8-953E-4940-B469-8FC25EF7AC8D}"), EquipmentType.Elcom_BK550);
            typeList.Add(new Guid("{CCE5C5AE-C589-4900-AEDF-F8E75BD6110F}"), EquipmentType.Arbiter_1133A);
            typeList.Add(new Guid("{6A07B049-81D2-400b-9C8B-E66591703D28}"), EquipmentType.Candura_EP600);
            typeList.Add(new Guid("{F0216899-7142-4768-8F1B-1F8A8CB79142}"), EquipmentType.Candura_PQPRO);
            typeList.Add(new Guid("{904A42FD-D048-4ac8-8DEC-1341B17C5EC9}"), EquipmentType.Candura_PQPMU);
            typeList.Add(new Guid("{3242B96E-ECB9-4c47-89CF-21ACDA9F2350}"), EquipmentType.Candura_PVII);
            typeList.Add(new Guid("{5B7B25E4-474F-42eb-8E47-21CC27826FD2}"), EquipmentType.CB_PQ3000);
            typeList.Add(new Guid("{7C387B82-D298-4439-99C2-83080A84088A}"), EquipmentType.CB_PQ5000);
            typeList.Add(new Guid("{151FF42C-D2C8-4cfe-83DB-7942BEC54C00}"), EquipmentType.Elspec_PQScada);
            typeList.Add(new Guid("{D4FD849C-C518-4379-BA7F-95F2FDF3C853}"), EquipmentType.Emax_Director);
            typeList.Add(new Guid("{7FEC9B91-7F80-471f-84ED-58393DA40309}"), EquipmentType.GPT_ES210);
            typeList.Add(new Guid("{7DF94DF5-D75B-4d14-9D4C-8969536E0EEB}"), EquipmentType.GPT_ES230);
            typeList.Add(new Guid("{BAD3FE0C-1AF2-4b59-BFB5-90F60198AD5A}"), EquipmentType.GPT_61000);
            typeList.Add(new Guid("{EEB7BC0E-94C4-4ff9-9DDF-6EC39C0942D2}"), EquipmentType.LandisGyr_MaxCom);
            typeList.Add(new Guid("{10617DEE-3E10-43d6-A35A-9F5D36A5C0D9}"), EquipmentType.PQube);
            typeList.Add(new Guid("{B394C268-7ADA-42f1-BB5D-40ECB9BBE0BB}"), EquipmentType.ORL_AP300);
            typeList.Add(new Guid("{57E0A949-C5A5-405d-AC30-45A17382F2A2}"), EquipmentType.ORL_OTHER);
            typeList.Add(new Guid("{AB8E313F-EE0B-48e0-9B07-9BF45C9B71E1}"), EquipmentType.ORL_PM1000);
            typeList.Add(new Guid("{8221B012-6F29-4122-8921-0E8A22F2452A}"), EquipmentType.ORL_PM1200);
            typeList.Add(new Guid("{F9F7FC76-74EE-4e23-8FA0-40944CED3471}"), EquipmentType.ORL_PM2000);
            typeList.Add(new Guid("{625B5CBE-100A-4a4d-BDC6-110548CB49E3}"), EquipmentType.ORL_PM2200);
            typeList.Add(new Guid("{9179BD9F-7E1D-48e4-9A9C-C455518D9CDA}"), EquipmentType.ORL_PM3000);
            typeList.Add(new Guid("{F0F6C2C8-A3AC-4572-9B60-227E8EEF1F46}"), EquipmentType.ORL_PM3006);
            typeList.Add(new Guid("{66E8D7D1-322A-484a-9614-9B51B636AD62}"), EquipmentType.ORL_PM4000);
            typeList.Add(new Guid("{943BA622-AC20-4458-9CAB-306C684B2E2D}"), EquipmentType.ORL_PM6000);
            typeList.Add(new Guid("{C9DC25BA-2D8D-4420-B01A-58F305F571AB}"), EquipmentType.ORL_PM7000);
            typeList.Add(new Guid("{66B00461-5081-44be-98CF-A0C36398FE51}"), EquipmentType.ORL_RANGER_II);
            typeList.Add(new Guid("{5E73318C-0122-43dd-A10F-586F34B10B26}"), EquipmentType.ORL_RANGER_III);
            typeList.Add(new Guid("{7F321659-A370-4c60-BED6-0173F490B10F}"), EquipmentType.ORL_RANGER_IV);
            typeList.Add(new Guid("{0F586611-B92C-44d8-BA20-1CC5F80A2DCB}"), EquipmentType.ORL_RANGERHA5000);
            typeList.Add(new Guid("{C9F850DE-4F52-4a24-96B9-6F6ED0A2649B}"), EquipmentType.ORL_RANGERMETERSOCKET);
            typeList.Add(new Guid("{C456424C-2C98-49fd-8869-18DE6EC3A957}"), EquipmentType.ORL_RANGERRR1250);
            typeList.Add(new Guid("{5480E889-3AFD-483e-805C-4BDE19177437}"), EquipmentType.ORL_RANGERSCOUT);
            typeList.Add(new Guid("{34FAF5A9-2BEB-4418-8C66-00D60D79331E}"), EquipmentType.SST_Igrid);
            #endregion
        }

        #endregion [ Methods ]
    }
}
