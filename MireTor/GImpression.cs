/*
 * Turns an exported text file into a printed document or a chart image. Each document method reads
 * every line of FichierSource, passes the list to an Import method that returns page data, appends
 * page objects to a JsonImpression and hands it to MoteurImpression.Generate, which writes
 * FichierDest to disk as DOCX or PDF. Which pages are appended depends on null checks and flags in
 * the imported data, and on the Synthese flag or the code string. The image methods build no page
 * list and render one chart straight to FichierDest.
 */
using Bibliotheque_Impression;
using System;
using System.Linq;
using System.Text;
using System.IO;
using Pages = Bibliotheque_Impression.Pages;

namespace MireTor
{
    public class GImpression
    {
        /// <summary>
        /// Only two formats exist, so every Generate call maps DOC to DOCX and anything else to
        /// PDF.
        /// </summary>
        public enum ETypeFichier { DOC, PDF }
        public String Retour;

        /// <summary>
        /// Builds the full advice document. Elements is filled in code order, so moving an Add call
        /// changes where that element sits in the list given to Generate. Page1,
        /// GraphStockMobilisable and PageAccompagnementAvance are read without null checks, so the
        /// import must fill them or a NullReferenceException is thrown.
        /// </summary>
        public void ImpressionDoc(String FichierSource, String FichierDest, ETypeFichier Format, Boolean Synthese=false)
        {
            
            TimeWatcher.Start("Lecture données non teo");
            // Read with Encoding.Default, whereas the image methods read their source as UTF-7.
            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.Default).ToList();
            TimeWatcher.Start("Import");
            ObjectImpression objImpression = Import.GetImport(ScriptVariable);
            TimeWatcher.Start("convertion");

            MoteurImpression Moteur = new MoteurImpression(null);
            var ListereJSON = new JsonImpression();
            ListereJSON.Elements.Add(new Pages.SYVITECPage0() { Data = objImpression.PageGarde });
            ListereJSON.Elements.Add(new Pages.SYVITECPage1() { Data = objImpression.Page1 });
            ListereJSON.Elements.Add(new Pages.SYVITECPage2() { Data = objImpression.PageAccompagnant });
            // First-advice layout: three context and patrimony pages follow SYVITECPage2. The
            // SYVITECPage14 test below is the exact inverse, so a document gets either these three
            // pages or the comparison page, never both.
            if (objImpression.Page1.IsPremierConseil)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECPageContextSituation() { Data = objImpression.PageContextSituation });
                ListereJSON.Elements.Add(new Pages.SYVITECPageDonneePatrimonial() { Data = objImpression.PageDonneePatrimonial });
                ListereJSON.Elements.Add(new Pages.SYVITECPageContextSituation2() { Data = objImpression.PageContextSituation2 });
            }
            // Optional page: a null DetailsStrategie leaves it out with no placeholder.
            if (objImpression.DetailsStrategie != null)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECImage() { Data = objImpression.DetailsStrategie });
            }
            ListereJSON.Elements.Add(new Pages.SYVITECPage3() { Data = objImpression.PageProjetVie });
            // No data from objImpression is passed to SYVITECPage4, nor to SYVITECPage18 at the
            // end.
            ListereJSON.Elements.Add(new Pages.SYVITECPage4() { });
            // A synthesis gets the project description and the analysis table as two pages;
            // otherwise SYVITECPage7 receives both in one page through Data and Data2.
            if (Synthese)
            {
                // cas d'une synthèse
                ListereJSON.Elements.Add(new Pages.SYVITECPage5() { Data = objImpression.PageDescptionProjet });
                ListereJSON.Elements.Add(new Pages.SYVITECPage6() { Data = objImpression.PageTableauAnalyseSituation });
            }
            else
            {
                ListereJSON.Elements.Add(new Pages.SYVITECPage7() { Data = objImpression.PageTableauAnalyseSituation, Data2 = objImpression.PageDescptionProjet });
            }
            ListereJSON.Elements.Add(new Pages.SYVITECGraphFlux() { Data = objImpression.GraphFlux });
            ListereJSON.Elements.Add(new Pages.SYVITECPage9() { Data = objImpression.PageTableauEtatBesion });
            ListereJSON.Elements.Add(new Pages.SYVITECPage10() { Data = objImpression.PageRecapHorizon });

            ListereJSON.Elements.Add(new Pages.SYVITECGraphFluxStock() { Data = objImpression.GraphFluxStock });
            // The mobilisable stock chart is added only when GraphStockMobilisable.Rows has at
            // least one entry, whereas the two flow charts above are always added.
            if (objImpression.GraphStockMobilisable.Rows.Count > 0)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECGraphStockMobilisable() { Data = objImpression.GraphStockMobilisable });
            }
            ListereJSON.Elements.Add(new Pages.SYVITECPage13() { Data = objImpression.PageProjetFinancable });
            if (!objImpression.Page1.IsPremierConseil)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECPage14() { Data = objImpression.PageComparaisonAvantApres });
            }
            if(objImpression.PageProblematique!=null)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoProblematique() { Data = objImpression.PageProblematique });
            }
            // Data10 receives PageGarde, the same object given to SYVITECPage0, so changes to it
            // reach both pages.
            ListereJSON.Elements.Add(new Pages.SYVITECPage15() { Data = objImpression.PageConclusionSuggestion, Data10 = objImpression.PageGarde });
            ListereJSON.Elements.Add(new Pages.SYVITECPage16() { Data = objImpression.PageSouhaitAccompagnement });
            // This page depends on the IsDetail flag rather than on a null check.
            if (objImpression.PageAccompagnementAvance.IsDetail)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECPage17() { Data = objImpression.PageAccompagnementAvance });
            }
            ListereJSON.Elements.Add(new Pages.SYVITECPage18() { });

            // The last argument is false here and in ImpressionDocRGPD, but true in
            // ImpressionDocTeo.
            Moteur.Generate(ListereJSON, MoteurImpression.EModeSave.DISQUE, Format == ETypeFichier.DOC? MoteurImpression.ETypeDoc.DOCX: MoteurImpression.ETypeDoc.PDF, FichierDest,false);

        }

        /// <summary>
        /// Builds the TEO family of documents; code selects the variant by exact, case-sensitive
        /// comparison, and each page also needs its data to be non-null. With "TEO" every page
        /// except the TEOM cover can appear. Example: code "TEOM" with every section filled gives
        /// SYVITECTeoMGarde, SYVITECTeoFeuilleRoute, SYVITECPage17 and SYVITECTeoSuggestion, in
        /// that order, because those last three ignore code. Any other code yields only those
        /// three.
        /// </summary>
        public void ImpressionDocTeo(String FichierSource, String FichierDest, ETypeFichier Format, String code)
        {
            TimeWatcher.Start("Lecture données Teo");

            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.Default).ToList();
            TimeWatcher.Start("Import");
            var objImpression = Import.GetImportTeo(ScriptVariable);
            TimeWatcher.Start("convertion");

            MoteurImpression Moteur = new MoteurImpression(null);
            var ListereJSON = new JsonImpression();

            if (objImpression.PageGarde != null && code=="TEO")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoGarde() { Data = objImpression.PageGarde });
            }
            if (objImpression.PageGarde != null && code == "TEOM")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoMGarde() { Data = objImpression.PageGarde });
            }
            if (objImpression.PageSommaire != null && code == "TEO")
            {
                // Only the presence of PageSommaire matters, since the page gets no data;
                // SYVITECTeoPresentationPole below works the same way with PageTeo.
                ListereJSON.Elements.Add(new Pages.SYVITECTeoSommaire() { });
            }
            if (objImpression.PageCnil != null && code == "TEO")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoCnil() { Data = objImpression.PageCnil });
            }
            if (objImpression.PageTeo != null && code == "TEO")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoPresentationPole() { });
            }
            if (objImpression.PageProblematique != null && code == "TEO")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoProblematique() { Data = objImpression.PageProblematique });
            }
            if (objImpression.PageStrategie != null && code == "TEO")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoStrategie() { Data = objImpression.PageStrategie });
            }
            if (objImpression.DetailsStrategie != null && code == "TEO")
            {
                // Adds one page per existing file in Fichiers, in list order. Paths that do not
                // exist are skipped silently, so a missing file shortens the document without
                // raising an error.
                foreach (var item in objImpression.DetailsStrategie.Fichiers)
                {
                    if (File.Exists(item))
                    {
                        // FullName resolves a relative path against the current working directory
                        // before it is handed to the page.
                        var fi = new FileInfo(item);
                        ListereJSON.Elements.Add(new Pages.SYVITECTeoDetailStrategie(fi.FullName) { });
                    }
                }
            }
            if (objImpression.PageFeuilleRoute != null)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoFeuilleRoute() { Data = objImpression.PageFeuilleRoute });
            }
            if (objImpression.PageChronos != null && code == "TEO")
            {
                TimeWatcher.Start("Chronos");
                ListereJSON.Elements.Add(new Pages.SYVITECImagePaysage() { Data = objImpression.PageChronos });
            }
            TimeWatcher.Start("news");
            // NbIntercalaires is a count: 3 runs the loop for i = 1, 2, 3 and adds three identical
            // pages with no data. Zero, or a null Intercalaires, adds none.
            if (objImpression.Intercalaires!=null && objImpression.Intercalaires.NbIntercalaires > 0 && code == "TEO")
            {
                for (int i = 1; i <= objImpression.Intercalaires.NbIntercalaires; i++)
                {
                    ListereJSON.Elements.Add(new Pages.SYVITECTeoIntercalaires() { });
                }
            }
            if (objImpression.PageSwot != null && code == "TEO")
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoSwot() { Data = objImpression.PageSwot });
            }
            // Reuses SYVITECPage17, the class ImpressionDoc uses for PageAccompagnementAvance, so
            // a change to that class affects both methods.
            if (objImpression.PageAccompagement != null)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECPage17() { Data = objImpression.PageAccompagement });
            }
            if (objImpression.PageSuggestion != null)
            {
                ListereJSON.Elements.Add(new Pages.SYVITECTeoSuggestion() { Data = objImpression.PageSuggestion });
            }

            Moteur.Generate(ListereJSON, MoteurImpression.EModeSave.DISQUE, Format == ETypeFichier.DOC ? MoteurImpression.ETypeDoc.DOCX : MoteurImpression.ETypeDoc.PDF, FichierDest,true);

        }
        /// <summary>
        /// At most one page: it is added only when code is exactly "RGPD" and RGPD_Page1 is
        /// non-null. Otherwise Generate still runs with an empty element list.
        /// </summary>
        public void ImpressionDocRGPD(String FichierSource, String FichierDest, ETypeFichier Format, String code)
        {
            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.Default).ToList();
            var objImpression = Import.GetImportRGPD(ScriptVariable);
            MoteurImpression Moteur = new MoteurImpression(null);
            var ListereJSON = new JsonImpression();

            if (objImpression.RGPD_Page1 != null && code == "RGPD")
            {
                ListereJSON.Elements.Add(new Pages.SYVITEC_RGPD_Page1() { Data = objImpression.RGPD_Page1 });
            }

            Moteur.Generate(ListereJSON, MoteurImpression.EModeSave.DISQUE, Format == ETypeFichier.DOC ? MoteurImpression.ETypeDoc.DOCX : MoteurImpression.ETypeDoc.PDF, FichierDest,false);
        }
        
        /// <summary>
        /// Reads the source as UTF-7, parses it with Import.GetImport2 instead of GetImport, and
        /// renders a single chart to FichierDest with no format choice. The three methods below
        /// follow the same steps.
        /// </summary>
        public void ImageGraphFlux(String FichierSource, String FichierDest)
        {
            TimeWatcher.Start("Lecture données");
            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.UTF7).ToList();
            TimeWatcher.Start("Convertion Martial");
            ObjectImpression objImpression = Import.GetImport2(ScriptVariable);
            MoteurImpression Moteur = new MoteurImpression(null);
            Moteur.GenerateImageFlux(objImpression.GraphFlux, FichierDest);
        }
        public void ImageGraphFluxStock(String FichierSource, String FichierDest)
        {
            TimeWatcher.Start("Lecture données");
            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.UTF7).ToList();
            TimeWatcher.Start("Convertion Martial");
            ObjectImpression objImpression = Import.GetImport2(ScriptVariable);
            MoteurImpression Moteur = new MoteurImpression(null);
            Moteur.GenerateImageFluxStock(objImpression.GraphFluxStock, FichierDest);
        }
        public void ImageGraphStockMobilisable(String FichierSource, String FichierDest)
        {
            TimeWatcher.Start("Lecture données");
            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.UTF7).ToList();
            TimeWatcher.Start("Convertion Martial");
            ObjectImpression objImpression = Import.GetImport2(ScriptVariable);
            MoteurImpression Moteur = new MoteurImpression(null);
            Moteur.GenerateImageStockMobilisable(objImpression.GraphFluxStock, FichierDest);


        }
        /// <summary>
        /// GraphSuccession is used only here; neither document method adds a succession chart.
        /// </summary>
        public void ImageGraphSuccession(String FichierSource, String FichierDest)
        {
            TimeWatcher.Start("Lecture données");
            var ScriptVariable = File.ReadAllLines(FichierSource, Encoding.UTF7).ToList();
            TimeWatcher.Start("Convertion Martial");
            ObjectImpression objImpression = Import.GetImport2(ScriptVariable);
            MoteurImpression Moteur = new MoteurImpression(null);
            Moteur.GenerateImageSuccession(objImpression.GraphSuccession, FichierDest);
        }
    }
}
