// Stand-in for Syncfusion's DocToPDFConverter and PDF packages, which are not served here: a plain
// layout of the document (sections, wrapped paragraphs, tables as grids, pictures, charts drawn
// from their data) written with PDFsharp over Debian's DejaVu fonts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using Syncfusion.DocIO.DLS;
using Syncfusion.Licensing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// Lays out a document on PDFsharp pages. ConvertToPDF starts a new page for each section
    /// unless the section follows with no break. Paragraphe gathers runs into word-wrapped lines,
    /// Dessin places pictures, or charts drawn by Graphique, scaled to fit the page, and Tableau
    /// draws each row as boxes of equal width. Saut moves to a new page when the next block would
    /// pass the bottom margin, and the shared Y field carries the writing position between all of
    /// these steps.
    /// </summary>
    public class PdfDocument
    {
        internal readonly PdfSharp.Pdf.PdfDocument Document = new PdfSharp.Pdf.PdfDocument();

        public void Save(string chemin)
        {
            Document.Save(chemin);
        }

        /// <summary>
        /// The flag is ignored; the PDFsharp document is closed either way.
        /// </summary>
        public void Close(bool completement)
        {
            Document.Close();
        }
    }
}

namespace Syncfusion.DocToPDFConverter
{
    internal class PolicesDejaVu : IFontResolver
    {
        public FontResolverInfo ResolveTypeface(string famille, bool gras, bool italique)
        {
            // Every family maps to DejaVu Sans and italic is dropped, so other fonts and italic
            // text print upright in DejaVu, unlike DocToPDFConverter, which keeps the document's
            // fonts and styles.
            return new FontResolverInfo(gras ? "DejaVuSans-Bold" : "DejaVuSans");
        }

        public byte[] GetFont(string nom)
        {
            return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + nom + ".ttf");
        }
    }

    public class DocToPDFConverter
    {
        private const double Marge = 50;
        private Syncfusion.Pdf.PdfDocument Pdf;
        private WordDocument Document;
        private XGraphics G;
        private double Y, Largeur, Hauteur;

        public Syncfusion.Pdf.PdfDocument ConvertToPDF(WordDocument document)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PolicesDejaVu();
            Pdf = new Syncfusion.Pdf.PdfDocument();
            Document = document;
            foreach (var section in document.Sections)
            {
                bool paysage = section.PageSetup.Orientation == PageOrientation.Landscape;
                if (G == null || section.BreakCode != SectionBreakCode.NoBreak)
                    NouvellePage(paysage);
                if (Pdf.Document.PageCount == 1 && Y == Marge && !SyncfusionLicenseProvider.Enregistree)
                    Lignes(new List<Tuple<string, XFont>> { Tuple.Create(SyncfusionLicenseProvider.MessageSansLicence, Police(9, false)) }, Marge, Largeur - 2 * Marge);
                foreach (var e in section.Corps.ChildElements)
                {
                    if (e is W.Paragraph)
                        Paragraphe((W.Paragraph)e);
                    else if (e is W.Table)
                        Tableau((W.Table)e);
                }
            }
            G?.Dispose();
            return Pdf;
        }

        private void NouvellePage(bool paysage)
        {
            G?.Dispose();
            var page = Pdf.Document.AddPage();
            // Pages are always A4 in points, upright or turned, rather than the section's own page
            // size and margins, which DocToPDFConverter uses.
            page.Width = XUnit.FromPoint(paysage ? 842 : 595);
            page.Height = XUnit.FromPoint(paysage ? 595 : 842);
            Largeur = page.Width.Point;
            Hauteur = page.Height.Point;
            G = XGraphics.FromPdfPage(page);
            Y = Marge;
        }

        private static XFont Police(double taille, bool gras)
        {
            return new XFont("DejaVu Sans", taille, gras ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }

        private XFont Police(W.Paragraph p, W.Run r)
        {
            var style = Document.Styles().Elements<W.Style>().FirstOrDefault(s => s.StyleId?.Value == p.ParagraphProperties?.ParagraphStyleId?.Val?.Value);
            var propres = new WCharacterFormat(r.RunProperties ?? new W.RunProperties());
            var deStyle = new WCharacterFormat(style?.StyleRunProperties ?? new W.StyleRunProperties());
            double taille = propres.FontSize > 0 ? propres.FontSize : deStyle.FontSize > 0 ? deStyle.FontSize : 10;
            return Police(taille, propres.Bold || deStyle.Bold);
        }

        private void Saut(double hauteur)
        {
            if (Y + hauteur > Hauteur - Marge && Y > Marge)
                NouvellePage(Largeur > Hauteur);
        }

        /// <summary>
        /// Writes the words in order, wrapped at the width; "\n" ends a line.
        /// </summary>
        private void Lignes(List<Tuple<string, XFont>> morceaux, double x, double largeur)
        {
            var ligne = new List<Tuple<string, XFont, double>>();
            double position = 0;
            Action finir = () =>
            {
                double h = ligne.Select(t => t.Item2.Size).DefaultIfEmpty(10).Max() * 1.3;
                Saut(h);
                foreach (var t in ligne)
                    G.DrawString(t.Item1, t.Item2, XBrushes.Black, x + t.Item3, Y + h * 0.8);
                Y += h;
                ligne.Clear();
                position = 0;
            };
            foreach (var m in morceaux)
            {
                var paragraphes = m.Item1.Split('\n');
                for (int i = 0; i < paragraphes.Length; i++)
                {
                    if (i > 0)
                        finir();
                    foreach (var mot in paragraphes[i].Split(' ').Where(w => w != ""))
                    {
                        double l = G.MeasureString(mot + " ", m.Item2).Width;
                        if (position + l > largeur && ligne.Count > 0)
                            finir();
                        ligne.Add(Tuple.Create(mot, m.Item2, position));
                        position += l;
                    }
                }
            }
            if (ligne.Count > 0 || morceaux.All(m => m.Item1 == ""))
                finir();
        }

        private void Paragraphe(W.Paragraph p)
        {
            var morceaux = new List<Tuple<string, XFont>>();
            foreach (var r in p.Descendants<W.Run>())
            {
                if (r.GetFirstChild<W.Drawing>() != null)
                {
                    Lignes(morceaux, Marge, Largeur - 2 * Marge);
                    morceaux.Clear();
                    Dessin(r);
                    continue;
                }
                if (r.Elements<W.Break>().Any(b => b.Type?.Value == W.BreakValues.Page))
                {
                    Lignes(morceaux, Marge, Largeur - 2 * Marge);
                    morceaux.Clear();
                    NouvellePage(Largeur > Hauteur);
                    continue;
                }
                morceaux.Add(Tuple.Create(new WTextRange(r).Text, Police(p, r)));
            }
            Lignes(morceaux, Marge, Largeur - 2 * Marge);
        }

        /// <summary>
        /// A picture from its image part, a chart as the image drawn from its data, at their size
        /// (reduced to the page when larger).
        /// </summary>
        private void Dessin(W.Run r)
        {
            var image = new MemoryStream();
            var reference = r.Descendants<DocumentFormat.OpenXml.Drawing.Charts.ChartReference>().FirstOrDefault();
            var taille = r.Descendants().First(e => e.LocalName == "extent");
            double largeur = long.Parse(taille.GetAttribute("cx", "").Value) / 12700.0, hauteur = long.Parse(taille.GetAttribute("cy", "").Value) / 12700.0;
            if (reference != null)
            {
                if (Document.ChartToImageConverter == null)
                    return;
                bool barres;
                var table = new WChart(Document, reference.Id).Tableau(out barres);
                Graphique.Dessiner(table, barres, image);
            }
            else
            {
                var id = new WPicture(r).IdImage;
                using (var flux = Document.Paquet.MainDocumentPart.GetPartById(id).GetStream())
                    flux.CopyTo(image);
            }
            image.Position = 0;
            using (var x = XImage.FromStream(image))
            {
                double echelle = Math.Min(1, Math.Min((Largeur - 2 * Marge) / largeur, (Hauteur - 2 * Marge) / hauteur));
                Saut(hauteur * echelle);
                G.DrawImage(x, Marge, Y, largeur * echelle, hauteur * echelle);
                Y += hauteur * echelle + 4;
            }
        }

        /// <summary>
        /// Each row as a line of equal cells, the cell text wrapped inside its box.
        /// </summary>
        private void Tableau(W.Table t)
        {
            var police = Police(8, false);
            foreach (var ligne in t.Elements<W.TableRow>())
            {
                var cellules = ligne.Elements<W.TableCell>().ToList();
                double l = (Largeur - 2 * Marge) / Math.Max(1, cellules.Count);
                var textes = cellules.Select(c => string.Join("\n", c.Elements<W.Paragraph>().Select(p => string.Concat(p.Descendants<W.Run>().Select(r => new WTextRange(r).Text))))).ToList();
                int n = textes.Max(x => Decouper(x, police, l - 4).Count);
                double h = n * 10 + 4;
                Saut(h);
                for (int i = 0; i < cellules.Count; i++)
                {
                    G.DrawRectangle(XPens.SteelBlue, Marge + i * l, Y, l, h);
                    var morceaux = Decouper(textes[i], police, l - 4);
                    for (int k = 0; k < morceaux.Count; k++)
                        G.DrawString(morceaux[k], police, XBrushes.Black, Marge + i * l + 2, Y + 10 + k * 10);
                }
                Y += h;
            }
            Y += 6;
        }

        private List<string> Decouper(string texte, XFont police, double largeur)
        {
            var lignes = new List<string>();
            foreach (var paragraphe in texte.Split('\n'))
            {
                string courante = "";
                foreach (var mot in paragraphe.Split(' '))
                {
                    if (courante != "" && G.MeasureString(courante + " " + mot, police).Width > largeur)
                    {
                        lignes.Add(courante);
                        courante = mot;
                    }
                    else
                        courante = courante == "" ? mot : courante + " " + mot;
                }
                lignes.Add(courante);
            }
            return lignes;
        }
    }
}
