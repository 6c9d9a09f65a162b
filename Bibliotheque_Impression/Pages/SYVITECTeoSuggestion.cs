using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Ligne pour une solution suggérée
    /// </summary>
    public class SolutionTEO
    {
        /// <summary>
        /// Titre
        /// </summary>
        public string Titre { get; set; }
        /// <summary>
        /// Interlocuteur
        /// </summary>
        public string Interlocuteur { get; set; }
        /// <summary>
        /// Avantage
        /// </summary>
        public string Avantage { get; set; }
        /// <summary>
        /// Bénéfice
        /// </summary>
        public string Benefice { get; set; }
        /// <summary>
        /// Caractéristique
        /// </summary>
        public string Caracteristique { get; set; }
        /// <summary>
        /// "1" si la solution n'a pas de caractéristique, "0" sinon
        /// </summary>
        public string IsSimple { get => string.IsNullOrWhiteSpace(Caracteristique) ? "1" : "0"; }
        public SolutionTEO() { }
    }
    public class DataSYVITECTeoSuggestion : DataImpression
    {
        /// <summary>
        /// Ligne pour chacune des solutions proposées au client
        /// </summary>
        public List<SolutionTEO> LstSolutions { get; set; }
        public DataSYVITECTeoSuggestion() : base() { LstSolutions = new List<SolutionTEO>(); }
    }
    /// <summary>
    /// Suggested solutions page filled by table mail merge.
    /// </summary>
    public class SYVITECTeoSuggestion : JsonElementImpression
    {
        public new DataSYVITECTeoSuggestion Data
        {
            get { return (DataSYVITECTeoSuggestion)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoSuggestion() : base()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageTable;
            NomTemplate = "./Teo/SYVITECTeoSuggestion.docx";
            Data = new DataSYVITECTeoSuggestion();
        }

        /// <summary>
        /// Initialisation des dataTable
        /// </summary>
        /// <returns></returns>
        internal override MailMergeDataTable InitialiseDataTable()
        {
            // The merge region in the template must be named "LstSolutions".
            return new MailMergeDataTable("LstSolutions", Data.LstSolutions);
        }
    }
}
