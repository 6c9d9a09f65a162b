/*
 * Builds a combined table page in code from two data sets, the rows of a DataSYVITECPage6 as Data
 * and the periods of a DataSYVITECPage5 as Data2. GeneratePageTableauComplet receives both.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;


namespace Bibliotheque_Impression.Pages
{
    public class SYVITECPage7 : JsonElementImpression
    {
        public new DataSYVITECPage6 Data { get { return (DataSYVITECPage6)base.Data; } set { base.Data = value; } }
        public new DataSYVITECPage5 Data2 { get { return (DataSYVITECPage5)base.Data2; } set { base.Data2 = value; } }

        public SYVITECPage7()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "AG2Rpage7.docx";
            // Only Data is created here, so Data2 must be assigned before GeneratePageCode runs,
            // since its Periodes is read there.
            Data = new DataSYVITECPage6();
        }

        internal override List<WSection> GeneratePageCode()
        {
            return GeneratePageTableauComplet(Data.Arrays, Data2.Periodes, 840, "", "", "", "", "");
        }
    }
}
