/*
 * Builds a one-section portrait page in code that reports a processing run: its date and time, the
 * number of eligible files and the number of deleted ones. No template is used. The four values
 * are strings that default to empty, so an unset value prints its label with nothing after it. All
 * the lines go into a single paragraph, separated by line breaks rather than new paragraphs.
 */
using Syncfusion.DocIO.DLS;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITEC_RGPD_Page1 : DataImpression
    {
        public string NOMFICHIERRGPD { get; set; } = "";
        public string DATERGPD { get; set; } = "";
        public string HEURERGPD { get; set; } = "";
        public string NBELIGIBLERGPD { get; set; } = "";
        public string NBSUPRESSIONRGPD { get; set; } = "";
        public DataSYVITEC_RGPD_Page1() : base()
        {
        }
    }
    public class SYVITEC_RGPD_Page1 : JsonElementImpression
    {
        public new DataSYVITEC_RGPD_Page1 Data
        {
            get { return (DataSYVITEC_RGPD_Page1)base.Data; }
            set { base.Data = value; }
        }
        public SYVITEC_RGPD_Page1() : base()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            // The template name is empty because GeneratePageCode builds the whole page.
            NomTemplate = "";
            Data = new DataSYVITEC_RGPD_Page1();
        }
        /// <summary>
        /// Cette fonction remplit la liste des sections à insérer dans le document à partir de fonctions de bases de syncfusion
        /// </summary>
        /// <returns></returns>
        internal override List<WSection> GeneratePageCode()
        {
            List<WSection> Sections = new List<WSection>();
            WordDocument document = new WordDocument();
            IWSection section = document.AddSection();
            section.PageSetup.Orientation = PageOrientation.Portrait;
            // A single paragraph holds all four lines.
            IWParagraph Corps = section.AddParagraph();
            // date du traitement
            string lignesuivante = "Date du traitement : " + Data.DATERGPD;
            Corps.AppendText(lignesuivante);
            Corps.AppendBreak(BreakType.LineBreak);
            // Heure du traitement
            lignesuivante = "Heure du traitement : " + Data.HEURERGPD;
            Corps.AppendText(lignesuivante);
            Corps.AppendBreak(BreakType.LineBreak);
            // Nombre de dossiers éligibles
            lignesuivante = "Nombre de dossiers éligibles : " + Data.NBELIGIBLERGPD;
            // Each line is a label joined to the raw string value; for example, NBELIGIBLERGPD
            // "12" gives "Nombre de dossiers éligibles : 12".
            Corps.AppendText(lignesuivante);
            Corps.AppendBreak(BreakType.LineBreak);
            // Nombre de dossiers supprimés
            lignesuivante = "Nombre de dossiers supprimés : " + Data.NBSUPRESSIONRGPD;
            Corps.AppendText(lignesuivante);
            // A line break also follows the last line.
            Corps.AppendBreak(BreakType.LineBreak);
            Sections.Add((WSection)section);
            return Sections;
        }
    }
}
