using Syncfusion.DocIO.DLS;
using System.Collections.Generic;

namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Rows of the advice roadmap table.
    /// </summary>
    public class DataSYVITECPage17 : DataImpression
    {

        /// <summary>
        /// Identifie si on est en théorisation ou en remplissage
        /// </summary>
        public bool Isteo { get; set; }

        #region Propriétés
        /// <summary>
        /// Lignes avec les titre/problématique/solution du client
        /// </summary>

        public List<SYVITECRow> Rows { get; set; }

        #endregion

        #region Autres
        /// <summary>
        /// Single-table wrapper for the shared table builder.
        /// </summary>
        public List<List<SYVITECRow>> Arrays { get => new List<List<SYVITECRow>>() { Rows }; }
        /// <summary>
        /// Indique si il y a des détails à traiter ou non
        /// </summary>
        public bool IsDetail { get => Rows.Count > 0; }
        public DataSYVITECPage17() : base()
        {
            Rows = new List<SYVITECRow>();
        }

        #endregion
    }

    /// <summary>
    /// Roadmap table page built in code; Data is not set in the constructor, so the caller must set
    /// it before generation.
    /// </summary>
    public class SYVITECPage17 : JsonElementImpression
    {
        public new DataSYVITECPage17 Data
        {
            get { return (DataSYVITECPage17)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECPage17() : base()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "AG2Rpage17.docx";
        }
        /// <summary>
        /// Cette fonction remplit la liste des sections à insérer dans le document à partir de fonctions de bases de syncfusion
        /// </summary>
        /// <returns></returns>
        internal override List<WSection> GeneratePageCode()
        {
            return GeneratePageTableauCode(
                                            DataSource: Data.Arrays,
                                            largeur: 840,
                                            Titre: "Feuille de route des conseils",
                                            tailleCol: new List<List<int>>() { new List<int>() { 100, 130, 350, 80, 50 } },
                                            nbLigneMax: 15,
                                            HorizontalAlignement: Data.Isteo ? new List<List<HorizontalAlignment>>() { new List<HorizontalAlignment>() { HorizontalAlignment.Left, HorizontalAlignment.Left, HorizontalAlignment.Left, HorizontalAlignment.Left } } : null

                                            );
        }

    }

    public class SYVITECPage18 : JsonElementImpression
    {
        public SYVITECPage18() : base()
        {
            TypeRemplissage = ETypeRemplissage.none;
            NomTemplate = "SYVITECPage18.docx";
        }
    }
}
