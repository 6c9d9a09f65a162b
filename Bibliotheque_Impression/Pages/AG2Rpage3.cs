/*
 * Describes a mail-merge page that fills three repeating groups of the template AG2Rpage3.docx
 * from three lists of ImpString. InitialiseDataTables hands each list to the merge as its own
 * named data table. The typed Data property stores its value in base.Data and casts it back, so
 * the inherited printing code and this class share one DataSYVITECPage3 object. DescriptionPeriode
 * is a plain holder of titles and sentences, filled in SYVITECPageDonneePatrimonial.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage3 : DataImpression
    {
        public List<ImpString> LibellePatrimoine { get; set; } = new List<ImpString>();
        public List<ImpString> LibelleProjetDeVie { get; set; } = new List<ImpString>();
        public List<ImpString> LibelleObjectifPatrimoniaux { get; set; } = new List<ImpString>();
    }

    public class ImpString
    {
        public string Libelle { get; set; }
        public string Valeur { get; set; }

        /// <summary>
        /// Libelle starts as an empty string, so only Valeur carries the text passed in.
        /// </summary>
        public ImpString(string val)
        {
            Libelle = "";
            Valeur = val;
        }

    }

    public class SYVITECPage3 : JsonElementImpression
    {
        public new DataSYVITECPage3 Data { get { return (DataSYVITECPage3)base.Data; } set { base.Data = value; } }
        public SYVITECPage3()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageMultiTable;
            NomTemplate = "AG2Rpage3.docx";
            Data = new DataSYVITECPage3();
        }

        /// <summary>
        /// Each table name must match a group name in the template, since the merge pairs groups
        /// with tables by name; the list order follows the three properties.
        /// </summary>
        internal override List<Syncfusion.DocIO.DLS.MailMergeDataTable> InitialiseDataTables()
        {
            var values = new List<Syncfusion.DocIO.DLS.MailMergeDataTable>();
            values.Add(new Syncfusion.DocIO.DLS.MailMergeDataTable("LibellePatrimoine", Data.LibellePatrimoine));
            values.Add(new Syncfusion.DocIO.DLS.MailMergeDataTable("LibelleProjetDeVie", Data.LibelleProjetDeVie));
            values.Add(new Syncfusion.DocIO.DLS.MailMergeDataTable("LibelleObjectifPatrimoniaux", Data.LibelleObjectifPatrimoniaux));

            return values;
        }
    }

    public class DescriptionPeriode
    {
        public string TitrePeriode { get; set; }

        public string TitreNumPeriode { get; set; }

        public string DatePeriode { get; set; }

        public List<string> PhrasesDescription { get; set; }
    }
}
