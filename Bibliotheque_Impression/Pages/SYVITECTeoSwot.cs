using System.Collections.Generic;
using Syncfusion.DocIO.DLS;


namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Analysis and recommendation lists for the SWOT page, both starting empty.
    /// </summary>
    public class DataSYVITECTeoSwot : DataImpression
    {
        /// <summary>
        /// Liste des analyses
        /// </summary>
        public List<ImpString> LibsAnalyse { get; set; }
        /// <summary>
        /// Liste des préconisations
        /// </summary>
        public List<ImpString> LibsPreconisation { get; set; }
        public DataSYVITECTeoSwot() : base()
        {
            LibsAnalyse = new List<ImpString>();
            LibsPreconisation = new List<ImpString>();
        }
    }
    /// <summary>
    /// SWOT page filled by multi-table merge, one region per list.
    /// </summary>
    public class SYVITECTeoSwot : JsonElementImpression
    {
        public new DataSYVITECTeoSwot Data
        {
            get { return (DataSYVITECTeoSwot)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoSwot() : base()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageMultiTable;
            NomTemplate = "/Teo/SYVITECTeoSwot.docx";
            Data = new DataSYVITECTeoSwot();
        }

        /// <summary>
        /// Cette fonction doit être surchargée dans les classes filles des éléments impression pour initialiser les data table à utiliser pour le publipostage
        /// </summary>
        /// <returns></returns>
        internal override List<MailMergeDataTable> InitialiseDataTables()
        {
            List<MailMergeDataTable> listeDataTable = new List<MailMergeDataTable>();
            // Each table name must match a region of the same name in the template.
            listeDataTable.Add(new MailMergeDataTable("LibsAnalyse", Data.LibsAnalyse));
            listeDataTable.Add(new MailMergeDataTable("LibsPreconisation", Data.LibsPreconisation));

            return listeDataTable;
        }
    }
}
