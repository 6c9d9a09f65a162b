using Syncfusion.DocIO.DLS;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Lists for strengths, watch points, analyses and recommendations, all starting empty.
    /// </summary>
    public class DataSYVITECPage15 : DataImpression
    {
        /// <summary>
        /// Liste des points forts
        /// </summary>
        public List<ImpString> LibsPointFort{ get; set; }
        /// <summary>
        /// Liste des points de vigilance
        /// </summary>
        public List<ImpString> LibsPointVigilance { get; set; }
        /// <summary>
        /// Liste des analyses
        /// </summary>
        public List<ImpString> LibsAnalyse { get; set; }
        /// <summary>
        /// Liste des préconisations
        /// </summary>
        public List<ImpString> LibsPreconisation { get; set; }
        /// <summary>
        /// Indique si c'est le premier conseil pour changer le titre
        /// </summary>
        public bool IsPremierConseil { get; set; }
        public DataSYVITECPage15() : base()
        {
            LibsPointFort = new List<ImpString>();
            LibsPointVigilance = new List<ImpString>();
            LibsAnalyse = new List<ImpString>();
            LibsPreconisation = new List<ImpString>();
        }
    }
    /// <summary>
    /// Advice summary page filled by multi-table merge; it also carries the page 0 data in Data10.
    /// </summary>
    public class SYVITECPage15 : JsonElementImpression
    {
        public new DataSYVITECPage15 Data
        {
            get { return (DataSYVITECPage15)base.Data; }
            set { base.Data = value; }
        }
        public new DataSYVITECPage0 Data10
        {
            get { return (DataSYVITECPage0)base.Data10; }
            set { base.Data10 = value; }
        }
        public SYVITECPage15() : base()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageMultiTable;
            NomTemplate = "AG2Rpage15.docx";
            Data = new DataSYVITECPage15();
            Data10 = new DataSYVITECPage0();
        }

        /// <summary>
        /// Cette fonction doit être surchargée dans les classes filles des éléments impression pour initialiser les data table à utiliser pour le publipostage
        /// </summary>
        /// <returns></returns>
        internal override List<MailMergeDataTable> InitialiseDataTables()
        {
            List<MailMergeDataTable> listeDataTable = new List<MailMergeDataTable>();
            // The four table names must match the four regions of the template; an empty list
            // gives an empty region.
            listeDataTable.Add(new MailMergeDataTable("LibsPointFort", Data.LibsPointFort));
            listeDataTable.Add(new MailMergeDataTable("LibsPointVigilance", Data.LibsPointVigilance));
            listeDataTable.Add(new MailMergeDataTable("LibsAnalyse", Data.LibsAnalyse));
            listeDataTable.Add(new MailMergeDataTable("LibsPreconisation", Data.LibsPreconisation));

            return listeDataTable;
        }
    }
}
