/*
 * Turns a list of image file paths into Word sections built in code with Syncfusion DocIO. Two
 * page elements share the approach: the landscape one gives each image a styled title paragraph
 * and a fixed 566 by 368 picture, and the portrait one places each image alone at width 400. Each
 * GeneratePageCode creates a scratch WordDocument, adds one section per path that exists on disk,
 * skips the rest silently, and returns those sections to the caller. Both mark their fill type as
 * Code and produce their content in GeneratePageCode.
 */
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class SYVITECImagePaysage : JsonElementImpression
    {
        /// <summary>
        /// Retypes the base Data; the getter casts, so a base Data of another non-null type throws
        /// InvalidCastException on read.
        /// </summary>
        public new DataSYVITECImagePaysage Data
        {
            get { return (DataSYVITECImagePaysage)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECImagePaysage() : base()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            Data = new DataSYVITECImagePaysage();
            NomTemplate = "AG2Rpage0-entete.docx";
        }
        /// <summary>
        /// Cette fonction remplit la liste des sections à insérer dans le document à partir de fonctions de bases de syncfusion
        /// </summary>
        /// <returns></returns>
        internal override List<WSection> GeneratePageCode()
        {
            // Gets one section per existing image, so an empty Fichiers list, or one with no
            // existing file, gives an empty list.
            List<WSection> Sections = new List<WSection>();

            // Scratch document that holds the style and the sections created below.
            WordDocument document = new WordDocument();


            foreach (string Fichier in Data.Fichiers)
            {
                // Missing paths are skipped without error, so the section count can be lower than
                // Fichiers.Count.
                if (File.Exists(Fichier))
                {

                    
                    // The title style is added once per existing file on the same document, so
                    // each iteration defines the "SYVITECTitre" style name again.
                    IWParagraphStyle style = document.AddParagraphStyle("SYVITECTitre");
                    style.CharacterFormat.FontName = "Arial";
                    style.CharacterFormat.FontSize = 14;
                    style.CharacterFormat.Bold = true;
                    style.CharacterFormat.TextColor = Color.FromArgb(56,26,10);
                    
                    style.ParagraphFormat.Borders.Bottom.BorderType = BorderStyle.Single;
                    style.ParagraphFormat.Borders.Bottom.Color = Color.FromArgb(0,176,240);
                    style.ParagraphFormat.Borders.Bottom.LineWidth = 1.5f;


                    IWSection section = document.AddSection();
                    // The empty paragraph added first leaves a blank line above the title.
                    section.AddParagraph();
                    IWParagraph paragraph = section.AddParagraph();
                    IWTextRange textRange = paragraph.AppendText(Data.Titre);
                    // The style is applied by name, so it must already exist in this document,
                    // which the lines above ensure.
                    paragraph.ApplyStyle("SYVITECTitre");
                    //Insertion de l'image
                    paragraph = section.AddParagraph();
                    paragraph.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
                    IWPicture picture;
                    // The Image is disposed as soon as the picture has been appended.
                    using (var image = System.Drawing.Image.FromFile(Fichier))
                    {
                        picture = paragraph.AppendPicture(image);
                    }
                    // Floats in front of the text, placed from the page edge horizontally and from
                    // the line vertically.
                    picture.HorizontalOrigin = HorizontalOrigin.Page;
                    picture.VerticalOrigin = VerticalOrigin.Line;
                    picture.TextWrappingStyle = TextWrappingStyle.InFrontOfText;
                    // The size is fixed at 566 by 368 whatever the proportions of the source
                    // image.
                    picture.Width = 566;
                    picture.Height = 368;
                    picture.HorizontalAlignment = ShapeHorizontalAlignment.Center; 
                    picture.VerticalPosition = 20;
                    // Orientation is set per section, so only these image pages are landscape.
                    section.PageSetup.Orientation = PageOrientation.Landscape;
                    // The cast is needed because AddSection returns the IWSection interface.
                    Sections.Add((WSection)section);                 
                }
            }

            return Sections;
        }
    }

    /// <summary>
    /// Image paths to print, one per portrait page; a null or missing path fails File.Exists and is
    /// skipped.
    /// </summary>
    public class DataSYVITECImage : DataImpression
    {
        public List<string> Fichiers { get; set; }
        public DataSYVITECImage() : base()
        {
            Fichiers = new List<string>();
        }
    }
    public class SYVITECImage : JsonElementImpression
    {
        public new DataSYVITECImage Data
        {
            get { return (DataSYVITECImage)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECImage() : base()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            Data = new DataSYVITECImage();
            NomTemplate = "AG2Rpage0-entete.docx";
        }
        /// <summary>
        /// Cette fonction remplit la liste des sections à insérer dans le document à partir de fonctions de bases de syncfusion
        /// </summary>
        /// <returns></returns>
        internal override List<WSection> GeneratePageCode()
        {
            List<WSection> Sections = new List<WSection>();

            WordDocument document = new WordDocument();


            foreach (string Fichier in Data.Fichiers)
            {
                if (File.Exists(Fichier))
                {
                    // No title here: each section holds only the centered image paragraph.
                    IWSection section = document.AddSection();
                    IWParagraph paragraph = section.AddParagraph();
                    //Insertion de l'image
                    paragraph.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
                    // Links the footer to the previous section, so each image page reuses the
                    // footer before it.
                    section.HeadersFooters.Footer.LinkToPrevious = true;
                    IWPicture picture;
                    using (var image = System.Drawing.Image.FromFile(Fichier))
                    {
                        picture = paragraph.AppendPicture(image);
                    }
                    picture.HorizontalOrigin = HorizontalOrigin.Page;
                    // Anchored to the paragraph and placed 50 below it, unlike the landscape
                    // variant, which anchors to the line.
                    picture.VerticalOrigin = VerticalOrigin.Paragraph;
                    picture.TextWrappingStyle = TextWrappingStyle.InFrontOfText;
                    // Only Width is set, so Height keeps the value AppendPicture gave it.
                    picture.Width = 400;
                    picture.HorizontalAlignment = ShapeHorizontalAlignment.Center;
                    picture.VerticalPosition = 50;
                    section.PageSetup.Orientation = PageOrientation.Portrait;
                    Sections.Add((WSection)section);

                }
            }

            return Sections;
        }
    }
}
