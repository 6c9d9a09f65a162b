/*
 * Builds the "Modélisation financière de vos revenus" page in code. Data.Lst holds the rows of one
 * table, and Arrays wraps that list as a single-table list. GeneratePageCode passes it, with the
 * title and the header template SYVITECPage0-entete.docx, to the inherited
 * GeneratePageTableauCode. DataSYVITECPage6 is also the Data type of SYVITECPage7.
 */
using Bibliotheque_Impression.Facades;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class TotauxImpressionTableauAnalyseSituation
    {
        public List<string> TotalDureeAnnee { get; set; }

        public List<string> TotalManque { get; set; }

        public TotauxImpressionTableauAnalyseSituation()
        {
            TotalDureeAnnee = new List<string>();
            TotalManque = new List<string>();
        }
    }
    /// <summary>
    /// Modélisation financière de vos revenus
    /// </summary>
    public class DataSYVITECPage6 : DataImpression
    {
        public List<SYVITECRow> Lst { get; set; }
        public int NbLigne { get => Lst.Count; }
        /// <summary>
        /// Each read builds a new outer list, but that list holds the same Lst instance, so rows
        /// added to Lst appear in the next call.
        /// </summary>
        public List<List<SYVITECRow>> Arrays { get => new List<List<SYVITECRow>> { Lst }; }
        public TotauxImpressionTableauAnalyseSituation Totaux { get; set; }
        public DataSYVITECPage6()
        {
            // Both members are created here, so NbLigne and Arrays have a list to read on a
            // freshly built object.
            Totaux = new TotauxImpressionTableauAnalyseSituation();
            Lst = new List<SYVITECRow>();
        }
    }

    /// <summary>
    /// Modélisation financière de vos revenus
    /// </summary>
    public class SYVITECPage6 : JsonElementImpression
    {
        public new DataSYVITECPage6 Data { get { return (DataSYVITECPage6)base.Data; } set { base.Data = value; } }


        public SYVITECPage6()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "AG2Rpage6.docx";
            Data = new DataSYVITECPage6();
        }

        internal override List<WSection> GeneratePageCode()
        {
            var Titre = "Modélisation financière de vos revenus";
            // The numeric and null arguments match those of the other table pages in this folder,
            // which differ mainly in their titles and data.
            return GeneratePageTableauCode(Data.Arrays, null, 840, Titre, "", "", "", "", 4, null, 15, false, false, null, null, "SYVITECPage0-entete.docx", null);
        }
    }

}
