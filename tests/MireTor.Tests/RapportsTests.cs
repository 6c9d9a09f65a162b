/*
 * Runs each report and image command on the exports under `exemples/` and reads the results back
 * through `Outils.Docx`, `Outils.Texte` and `Outils.Pdf`. Every test writes a fixed file name in
 * the working directory, so each run overwrites the previous output.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace MireTor.Tests
{
    /// <summary>
    /// Each job of the program, run through its entry point on the example exports.
    /// </summary>
    public class RapportsTests
    {
        [Fact]
        public void ImpDocFusionneLesPagesDeLExport()
        {
            // Another report reading the templates at the same time.
            var lus = Directory.GetFiles("Template", "*.docx", SearchOption.AllDirectories).Select(f => new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.Read)).ToList();
            // Output that starts with a newline is taken as success. The templates stay open with
            // `FileShare.Read` during the run, so it passes only if the run opens them without
            // needing write access.
            Assert.StartsWith(Environment.NewLine, Outils.Lancer("IMP", "exemples/export.txt", "imp.docx", "doc"));
            lus.ForEach(f => f.Dispose());
            string xml = Outils.Texte(Outils.Docx("imp.docx"));
            Assert.Contains("NomClient : DURAND", xml);
            Assert.Contains("Période 2 : Retraite", xml);
            Assert.Contains("Valeur : Deux enfants à charge", xml);
            Assert.Contains("Achat résidence secondaire", xml);
            Assert.Contains("Bilan retraite", xml);
            // No `MERGEFIELD` code may remain in the merged document XML.
            Assert.DoesNotContain("MERGEFIELD", xml);
            // The second argument reads the chart parts instead of the main document.
            Assert.Contains("Evts sur stock", Outils.Docx("imp.docx", "word/charts/"));
        }

        [Fact]
        public void ImpSansStockDonneUnGraphiqueVide()
        {
            // Drops every line starting with `STOCK;`, so the chart must still be produced with
            // its title when there is no stock data.
            File.WriteAllLines("sansstock.txt", File.ReadAllLines("exemples/export.txt").Where(l => !l.StartsWith("STOCK;")));
            Assert.StartsWith(Environment.NewLine, Outils.Lancer("IMP", "sansstock.txt", "sansstock.docx", "doc"));
            Assert.Contains("Evts sur stock", Outils.Docx("sansstock.docx", "word/charts/"));
        }

        [Fact]
        public void ImpPdfEcritLeTexteDuRapport()
        {
            Outils.Lancer("IMP", "exemples/export.txt", "imp.pdf", "pdf");
            string texte = Outils.Pdf("imp.pdf");
            Assert.Contains("NomClient : DURAND", texte);
            Assert.Contains("Montant de l'actif net", texte);
            // At least 15 form feeds, one per page break in the extracted text.
            Assert.True(texte.Count(c => c == '\f') >= 15);
        }

        [Fact]
        public void Imp2MetLesPeriodesDansLaPageDAnalyse()
        {
            Outils.Lancer("IMP2", "exemples/export.txt", "imp2.docx", "doc");
            string xml = Outils.Docx("imp2.docx");
            Assert.Contains("Période 1 : Vie active 01/2025", xml);
            // The `AG2Rpage5` marker must not remain in the `IMP2` output.
            Assert.DoesNotContain("AG2Rpage5", xml);
        }

        [Fact]
        public void TeoRemplitLeSommaire()
        {
            Assert.Contains("TEO", Outils.Lancer("TEO", "exemples/export_teo.txt", "teo.docx", "doc"));
            string xml = Outils.Docx("teo.docx");
            // Takes 2000 characters from the first `TOC \o` field; if that field is absent,
            // `IndexOf` gives -1 and `Substring` throws, failing the test.
            string sommaire = xml.Substring(xml.IndexOf("TOC \\o"), 2000);
            Assert.Contains("Problématiques", sommaire);
            Assert.Contains("Détail de la stratégie", sommaire);
            Assert.Contains("Succession non préparée", xml);
            Assert.Contains("Optimisation fiscale", xml);
        }

        [Fact]
        public void TeomNeGardeQueLesPagesManager()
        {
            Outils.Lancer("TEOM", "exemples/export_teo.txt", "teom.pdf", "pdf");
            string texte = Outils.Pdf("teom.pdf");
            Assert.Contains("rapport manager", texte);
            Assert.Contains("Souscription", texte);
            Assert.Contains("Contrat de capitalisation", texte);
            // This heading appears in `TEO` output, so its absence shows that the pages outside
            // the manager set are dropped.
            Assert.DoesNotContain("Problématiques", texte);
        }

        [Fact]
        public void RgpdEcritLesQuatreLignes()
        {
            Outils.Lancer("RGPD", "exemples/export_rgpd.txt", "rgpd.pdf");
            string texte = Outils.Pdf("rgpd.pdf");
            Assert.Contains("Heure du traitement : 22:15", texte);
            Assert.Contains("Nombre de dossiers supprimés : 17", texte);
        }

        [Theory]
        [InlineData("IMG")]
        [InlineData("IMG2")]
        [InlineData("IMG3")]
        [InlineData("IMG4")]
        public void ImgDessineLeGraphique(string commande)
        {
            // Deleting first ensures the `Bitmap` opens this run's image.
            File.Delete(commande + ".png");
            Outils.Lancer(commande, "exemples/export.txt", commande + ".png");
            using (var image = new Bitmap(commande + ".png"))
            {
                Assert.Equal(900, image.Width);
                // Samples 300 pixels on a diagonal from (80,20) to (678,319); more than two
                // distinct colours means something was drawn beyond a plain background.
                var couleurs = Enumerable.Range(0, 300).Select(i => image.GetPixel(80 + i * 2, 20 + i)).Distinct().Count();
                Assert.True(couleurs > 2);
            }
        }
    }
}
