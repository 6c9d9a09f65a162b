/*
 * Page element that merges a list of professional-situation lines into its template as one named
 * mail-merge table. It also sets the inherited paragraph flag to true.
 */
using Syncfusion.DocIO.DLS;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPageContextSituation2 : DataImpression
    {
        /// <summary>
        /// Initialized inline, so the list is empty, not null, until it is filled.
        /// </summary>
        public List<ImpString> LibelleProfessionel { get; set; } = new List<ImpString>();
        public DataSYVITECPageContextSituation2() : base()
        {
        }
    }
    public class SYVITECPageContextSituation2 : JsonElementImpression
    {
        public new DataSYVITECPageContextSituation2 Data
        {
            get { return (DataSYVITECPageContextSituation2)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECPageContextSituation2() : base()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageMultiTable;
            NomTemplate = "SYVITECPageContextSituation2.docx";
            Data = new DataSYVITECPageContextSituation2();
            paragraph = true;
        }
        /// <summary>
        /// Cette fonction doit être surchargée dans les classes filles des éléments impression pour initialiser les data table à utiliser pour le publipostage
        /// </summary>
        /// <returns></returns>
        internal override List<MailMergeDataTable> InitialiseDataTables()
        {
            List<MailMergeDataTable> listeDataTable = new List<MailMergeDataTable>();
            // The table name "LibelleProfessionel" links this list to the matching group in the
            // template, and an empty list merges no rows.
            listeDataTable.Add(new MailMergeDataTable("LibelleProfessionel", Data.LibelleProfessionel));
            return listeDataTable;
        }
    }
}
