using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Ligne pour une étape de la feuille de route
    /// </summary>
    public class LignesSyntEtape
    {
        /// <summary>
        /// Etape
        /// </summary>
        public string Etape { get; set; }
        /// <summary>
        /// Expert
        /// </summary>
        public string Expert { get; set; }
        /// <summary>
        /// Echéance
        /// </summary>
        public string Echeance { get; set; }
        /// <summary>
        /// Titre
        /// </summary>
        public string Titre { get; set; }
        /// <summary>
        /// Détail
        /// </summary>
        public string Detail { get; set; }
        public LignesSyntEtape() { }
    }
    /// <summary>
    /// Roadmap data: one merge row per step, starting from an empty list.
    /// </summary>
    public class DataSYVITECTeoFeuilleRoute : DataImpression
    {
        /// <summary>
        /// Ligne pour chacune des étapes de la feuille de route
        /// </summary>
        public List<LignesSyntEtape> LstRoute { get; set; }
        public DataSYVITECTeoFeuilleRoute() : base() { LstRoute = new List<LignesSyntEtape>(); }
    }
    /// <summary>
    /// Roadmap page filled by table mail merge from the steps template.
    /// </summary>
    public class SYVITECTeoFeuilleRoute : JsonElementImpression
    {
        public new DataSYVITECTeoFeuilleRoute Data
        {
            get { return (DataSYVITECTeoFeuilleRoute)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoFeuilleRoute() : base()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageTable;
            NomTemplate = "./Teo/SYVITECTeoSyntEtape.docx";
            Data = new DataSYVITECTeoFeuilleRoute();
        }
        /// <summary>
        /// Initialisation des dataTable
        /// </summary>
        /// <returns></returns>
        internal override MailMergeDataTable InitialiseDataTable()
        {
            // The rows are merged into the region named "Problemes", so the template must use that
            // region name for the steps.
            return new MailMergeDataTable("Problemes", Data.LstRoute);
        }
    }
}
