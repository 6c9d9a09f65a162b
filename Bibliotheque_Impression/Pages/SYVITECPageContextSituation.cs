/*
 * Mail-merge page for AG2RpageContextSituation.docx with two repeating groups, LibellePatrimoine
 * and LibelleProfessionel, each filled from its own list of ImpString. It follows the same pattern
 * as SYVITECPage3 and shares the LibellePatrimoine group name with it.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPageContextSituation : DataImpression
    {
        public List<ImpString> LibellePatrimoine { get; set; } = new List<ImpString>();
        public List<ImpString> LibelleProfessionel { get; set; } = new List<ImpString>();
    }

    public class SYVITECPageContextSituation : JsonElementImpression
    {
        public new DataSYVITECPageContextSituation Data { get { return (DataSYVITECPageContextSituation)base.Data; } set { base.Data = value; } }
        public SYVITECPageContextSituation()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageMultiTable;
            NomTemplate = "AG2RpageContextSituation.docx";
            Data = new DataSYVITECPageContextSituation();
        }

        /// <summary>
        /// The table names must match the template's group names exactly, including the spelling
        /// LibelleProfessionel.
        /// </summary>
        internal override List<MailMergeDataTable> InitialiseDataTables()
        {
            var values = new List<MailMergeDataTable>();


            values.Add(new MailMergeDataTable("LibellePatrimoine", Data.LibellePatrimoine));
            values.Add(new MailMergeDataTable("LibelleProfessionel", Data.LibelleProfessionel));

            return values;
        }
    }

}
