using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;

namespace Bibliotheque_Impression.Pages
{
    /// <summary>
    /// Contents page; it has no data, so Data is null.
    /// </summary>
    public class SYVITECTeoSommaire : JsonElementImpression
    {
        public new DataImpression Data { get; set; }

        public SYVITECTeoSommaire() : base()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "./Teo/SYVITECTeoSommaire.docx";
            Data = null;
        }
        /// <summary>
        /// Cette fonction remplit la liste des sections à insérer dans le document à partir de fonctions de bases de syncfusion
        /// </summary>
        /// <returns></returns>
        internal override List<WSection> GeneratePageCode()
        {
            List<WSection> Sections = new List<WSection>();

            WordDocument document = new WordDocument();
            // Opens the cover template first so its "SYVITECSommaire" and "SYVITECTitre" styles
            // exist; without them, applying the styles below fails.
            document.Open(TemplatePath + "/Teo/SYVITECTeoPage0-entete.docx");

            IWSection section = document.AddSection();
            IWParagraph paragraph = section.AddParagraph();
            IWTextRange textRange = paragraph.AppendText("Sommaire");
            paragraph.ApplyStyle("SYVITECSommaire");
            paragraph = section.AddParagraph();
            paragraph.AppendText(Environment.NewLine);
            // Lists level-1 headings only, taken from the "SYVITECTitre" style; the field shows
            // entries only once it is updated.
            TableOfContent toc = paragraph.AppendTOC(1, 1);
            toc.UseHeadingStyles = true;
            toc.SetTOCLevelStyle(1,"SYVITECTitre");

           

            Sections.Add((WSection)section);
            return Sections;
        }
    }
}
