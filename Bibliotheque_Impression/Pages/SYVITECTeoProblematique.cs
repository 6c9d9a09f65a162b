/*
 * Merges the client's problem lines into a template as one repeating table named "Problemes". Each
 * row carries a type, a title and a detail.
 */
using System;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Ligne pour l'analyse de synthèse
    /// </summary>
    public class LignesProblematiqueTEO
    {
        /// <summary>
        /// Type
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Titre
        /// </summary>
        public string Titre { get; set; }
        /// <summary>
        /// Détail
        /// </summary>
        public string Detail { get; set; }
        public LignesProblematiqueTEO() { }
    }
    public class DataSYVITECTeoProblematique : DataImpression
    {
        /// <summary>
        /// Ligne pour chacune des problématiques du client
        /// </summary>
        public List<LignesProblematiqueTEO> LstProb { get; set; }
        /// <summary>
        /// The list starts empty rather than null, so an unfilled page merges zero rows.
        /// </summary>
        public DataSYVITECTeoProblematique() : base() { LstProb = new List<LignesProblematiqueTEO>(); }
    }
    public class SYVITECTeoProblematique : JsonElementImpression
    {
        public new DataSYVITECTeoProblematique Data
        {
            get { return (DataSYVITECTeoProblematique)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoProblematique() : base()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageTable;
            NomTemplate = "./Teo/SYVITECTeoProblematique.docx";
            Data = new DataSYVITECTeoProblematique();
        }

        /// <summary>
        /// Initialisation des dataTable
        /// </summary>
        /// <returns></returns>
        internal override MailMergeDataTable InitialiseDataTable()
        {
            // The road-map page also uses the table name "Problemes", so both templates use the
            // same group name for different row types, each with its own fields.
            return new MailMergeDataTable("Problemes", Data.LstProb);
        }
    }
}
