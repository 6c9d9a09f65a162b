/*
 * Checks the printing library end to end: each test builds pages with data, hands them to
 * MoteurImpression through Generer, and reads the written file back through Outils. DOCX output
 * comes back as raw document.xml or chart XML, searched with regular expressions or flattened to
 * paragraph text, and PDF output comes back as pdftotext text. The image tests call the engine's
 * image methods directly and compare PNG bytes, and the last test round-trips a JsonImpression
 * through ToJson and FromJson. Files are written in the output folder, which Generer or
 * Outils.Dossier makes current first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Bibliotheque_Impression;
using Bibliotheque_Impression.Pages;
using Xunit;

namespace MireTor.Tests
{
    /// <summary>
    /// The library's pages and MoteurImpression, over the templates, as GImpression joins them.
    /// </summary>
    public class BibliothequeTests
    {
        /// <summary>
        /// Makes the output folder current so the relative file name lands there, keeps the pages
        /// in the order given, and returns the PDF's text or the DOCX's raw document.xml, which
        /// callers wrap in Outils.Texte when they want paragraph text.
        /// </summary>
        private static string Generer(string fichier, MoteurImpression.ETypeDoc type, params JsonElementImpression[] pages)
        {
            Outils.Dossier();
            var liste = new JsonImpression();
            liste.Elements.AddRange(pages);
            new MoteurImpression().Generate(liste, MoteurImpression.EModeSave.DISQUE, type, fichier);
            return type == MoteurImpression.ETypeDoc.PDF ? Outils.Pdf(fichier) : Outils.Docx(fichier);
        }

        [Fact]
        public void PublipostageRemplitLesChampsDansLOrdreDesPages()
        {
            // Texte puts "|" between paragraphs, so "|DateRapportProvie : |" is a paragraph
            // holding only that label with nothing after the colon; 5 March 2024 must print day
            // first, as 05/03/2024.
            string texte = Outils.Texte(Generer("publi.docx", MoteurImpression.ETypeDoc.DOCX,
                new SYVITECTeoCnil { Data = new DataSYVITECPage0 { NomClient = "DUPONT", DateSituation = new DateTime(2024, 3, 5) } },
                new SYVITECPage18(),
                new SYVITECPage1 { Data = new DataSYVITECPage1(null, true) }));
            Assert.Contains("NomClient : DUPONT", texte);
            Assert.Contains("DateSituation : 05/03/2024", texte);
            Assert.Contains("|DateRapportProvie : |", texte);
            // Text of each page must come in the order the pages were added: the Cnil page, then
            // page 18, then page 1.
            Assert.True(texte.IndexOf("Protection des données") < texte.IndexOf("SYVITECPage18") && texte.IndexOf("SYVITECPage18") < texte.IndexOf("IsPremierConseil : True"));
            // Leading empty paragraphs leave leading "|" separators; trimming them means the first
            // paragraph with text must open with the no-licence notice.
            Assert.StartsWith("Document généré sans licence", texte.TrimStart('|'));
        }

        [Fact]
        public void RegionRepeteeParElementEtRetireeSiVide()
        {
            var page = new SYVITECTeoProblematique();
            page.Data.LstProb.Add(new LignesProblematiqueTEO { Type = "T1", Titre = "Premier", Detail = "D1" });
            page.Data.LstProb.Add(new LignesProblematiqueTEO { Type = "T2", Titre = "Second", Detail = "D2" });
            string xml = Generer("region.docx", MoteurImpression.ETypeDoc.DOCX, page);
            // Two items give two rows, plus one row that is not repeated: three in all, in the
            // order the items were added.
            Assert.Equal(3, Regex.Matches(xml, "<w:tr>").Count);
            Assert.True(xml.IndexOf("Premier") < xml.IndexOf("Second"));
            // With both lists empty, the repeated rows go rather than stay blank, leaving one row
            // across both pages, and neither "Valeur" nor "TableStart" remains.
            string vide = Generer("vide.docx", MoteurImpression.ETypeDoc.DOCX, new SYVITECTeoProblematique(), new SYVITECTeoSwot());
            Assert.Single(Regex.Matches(vide, "<w:tr>"));
            Assert.DoesNotContain("Valeur", vide);
            Assert.DoesNotContain("TableStart", vide);
        }

        [Fact]
        public void TableauCodeDecoupeParColMax()
        {
            var page = new SYVITECPage6();
            page.Data.Lst.Add(new SYVITECRow(Enumerable.Range(0, 10).Select(i => "c" + i).ToList()) { IsTitre = true });
            page.Data.Lst.Add(new SYVITECRow(Enumerable.Range(0, 10).Select(i => "-" + i + "00").ToList()) { IsResult = true });
            // Ten columns are split: the first table has 2 rows × 9 cells = 18, the second 2 × 2 =
            // 4, holding column c9 and one other cell per row.
            string xml = Generer("code.docx", MoteurImpression.ETypeDoc.DOCX, page);
            var tableaux = Regex.Matches(xml, "<w:tbl>.*?</w:tbl>").Cast<Match>().Select(m => m.Value).ToList();
            Assert.Equal(2, tableaux.Count);
            Assert.Equal(2 * 9, Regex.Matches(tableaux[0], "<w:tc>").Count);
            Assert.Equal(2 * 2, Regex.Matches(tableaux[1], "<w:tc>").Count);
            Assert.Contains("c9", tableaux[1]);
            // The split table is laid out landscape, and red FF0000 shows in the first table,
            // whose IsResult row holds negative amounts such as -100.
            Assert.Contains("w:orient=\"landscape\"", xml);
            Assert.Contains("FF0000", tableaux[0]);
            // Four widths for a five-column table: the last column takes the default width.
            var strategie = new SYVITECTeoStrategie();
            strategie.Data.LstStrategie.Add(new SYVITECRow(new List<string> { "a", "b", "c", "d", "e" }));
            // Since Texte puts "|" between paragraphs, the five cells must come out as five
            // paragraphs in column order.
            Assert.Contains("a|b|c|d|e", Outils.Texte(Generer("largeurs.docx", MoteurImpression.ETypeDoc.DOCX, strategie)));
        }

        [Fact]
        public void PageParagrapheSansSautDePage()
        {
            string xml = Generer("paragraphe.docx", MoteurImpression.ETypeDoc.DOCX,
                new SYVITECTeoCnil { Data = new DataSYVITECPage0 { NomClient = "DUPONT" } },
                new SYVITECPageContextSituation2 { TypePage = ETypePage.Paragraphe });
            // Two pages but one continuous section break: the Paragraphe page follows the one
            // before without starting a new page.
            Assert.Single(Regex.Matches(xml, "<w:type w:val=\"continuous\" />"));
        }

        [Fact]
        public void PageCodeEtPublipostageFusionneLeModele()
        {
            // The folder ends in "/" because file names are appended by plain concatenation, as in
            // the copy below; TemplatePath points the page at this folder.
            string dossier = Path.Combine(Path.GetTempPath(), "garde") + "/";
            Directory.CreateDirectory(dossier);
            File.Copy("Template/AG2Rpage0-entete.docx", dossier + "SYVITECGarde.docx", true);
            var garde = new SYVITECGarde { TemplatePath = dossier };
            garde.Data.Document.DateImpression = new DateTime(2024, 3, 5);
            string texte = Outils.Texte(Generer("garde.docx", MoteurImpression.ETypeDoc.DOCX, garde));
            Assert.Contains("DateImpression : 05/03/2024", texte);
        }

        [Fact]
        public void GrapheRecoitLesDonnees()
        {
            var page = new SYVITECGraphFluxStock();
            // LibelleStock 444555 shows in the chart as 444000, cut to whole thousands, while -7
            // stays as is.
            page.Data.Rows.Add(new DataSYVITECGraphFluxStock.SerieFluxStock { LibellePeriode = "P1", EcartVsBesoin = "111", EventsStock = "222", EvolStock = "333", LibelleStock = "444555" });
            page.Data.Rows.Add(new DataSYVITECGraphFluxStock.SerieFluxStock { LibellePeriode = " ", EcartVsBesoin = "-7", EventsStock = "8", EvolStock = "9", LibelleStock = "10" });
            Generer("graphe.docx", MoteurImpression.ETypeDoc.DOCX, page);
            // Reads every part whose path starts with word/charts/, joined, instead of
            // document.xml.
            string chart = Outils.Docx("graphe.docx", "word/charts/");
            Assert.Contains("<c:v>P1</c:v>", chart);
            Assert.Contains("<c:v>Evts sur stock</c:v>", chart);
            Assert.Contains("<c:v>444000</c:v>", chart);
            Assert.Contains("<c:v>-7</c:v>", chart);
            Assert.Contains("$H$3", chart);
        }

        [Fact]
        public void PdfUnePageParSectionEtLigneSansLicence()
        {
            string texte = Generer("moteur.pdf", MoteurImpression.ETypeDoc.PDF,
                new SYVITEC_RGPD_Page1 { Data = new DataSYVITEC_RGPD_Page1 { NBSUPRESSIONRGPD = "17" } },
                new SYVITECTeoCnil { Data = new DataSYVITECPage0 { NomClient = "DUPONT" } });
            Assert.Contains("Nombre de dossiers supprimés : 17", texte);
            // pdftotext separates pages with a form feed, so part 1 is the second page: the Cnil
            // page starts its own page after the RGPD page, and the notice is printed once for the
            // whole file.
            Assert.Contains("NomClient : DUPONT", texte.Split('\f')[1]);
            Assert.Single(Regex.Matches(texte, "sans licence"));
        }

        [Fact]
        public void ImagesSuiventLesDonnees()
        {
            Outils.Dossier();
            var moteur = new MoteurImpression();
            // The first row holds column titles; the two calls differ only in the first period's
            // Revenus, 50 against 500, so differing bytes show the drawing follows the data.
            Func<string, DataSYVITECGraphFlux> flux = v => new DataSYVITECGraphFlux { PeriodeValueEntiere = { new UnePeriodeValues(new List<string> { "Periodes", "Besoin", "Revenus" }), new UnePeriodeValues(new List<string> { "01/2024", "100", v }), new UnePeriodeValues(new List<string> { "02/2024", "120", "90" }) } };
            moteur.GenerateImageFlux(flux("50"), "flux1.png");
            moteur.GenerateImageFlux(flux("500"), "flux2.png");
            Assert.NotEqual(File.ReadAllBytes("flux1.png"), File.ReadAllBytes("flux2.png"));
            // Same check for the stock chart with EventsStock 10 against -10; that image is also
            // 500 pixels high.
            Func<string, DataSYVITECGraphFluxStock> stock = v => new DataSYVITECGraphFluxStock { Rows = { new DataSYVITECGraphFluxStock.SerieFluxStock { LibellePeriode = "P1", EventsStock = v, EvolStock = "5", LibelleStock = "1000" } } };
            moteur.GenerateImageStockMobilisable(stock("10"), "stock1.png");
            moteur.GenerateImageStockMobilisable(stock("-10"), "stock2.png");
            Assert.NotEqual(File.ReadAllBytes("stock1.png"), File.ReadAllBytes("stock2.png"));
            using (var image = Image.FromFile("stock1.png"))
                Assert.Equal(500, image.Height);
        }

        [Fact]
        public void JsonGardeLesPagesEtRefuseLesTypesEtrangers()
        {
            var liste = new JsonImpression();
            liste.Elements.Add(new SYVITECPage2 { Data = new DataSYVITECPage2 { NomClient = "DUPONT" } });
            var relue = new JsonImpression();
            relue.FromJson(liste.ToJson());
            Assert.Equal("DUPONT", ((SYVITECPage2)relue.Elements.Single()).Data.NomClient);
            // Swapping the assembly-qualified type name for a type outside the library makes
            // FromJson drop the element, and relue ends empty though it held a page, so earlier
            // elements are not kept.
            relue.FromJson(liste.ToJson().Replace("Bibliotheque_Impression.Pages.DataSYVITECPage2, Bibliotheque_Impression", "System.IO.FileInfo, mscorlib"));
            Assert.Empty(relue.Elements);
        }
    }
}
