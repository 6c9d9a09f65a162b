/*
 * Turns print data into files with the Syncfusion libraries. Generate passes one WordDocument
 * through every element of a JsonImpression in order, with each element adding its pages, then
 * saves the result to disk as PDF or DOCX. The GenerateImage methods each open an Excel workbook
 * from RepertoireTemplate and write rows into its first sheet. They then point the sheet's first
 * chart at the filled block, render that chart to an image in memory and write the bytes to the
 * destination path. TimeWatcher.Start calls mark the start of each phase.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System;
using System.IO;
using Syncfusion.XlsIO;
using Syncfusion.ExcelChartToImageConverter;
using Bibliotheque_Impression.Pages;
using System.Linq;
using Syncfusion.Licensing;

namespace Bibliotheque_Impression
{
    public class MoteurImpression
    {
        public enum EModeSave
        {
            AZURE,
            DISQUE
        }

        public enum ETypeDoc
        {
            DOCX,
            PDF,
            PNG,
            PNG2
        }

        /// <summary>
        /// Directory joined to template file names by plain concatenation, so it needs a trailing
        /// separator; the default relative path has one.
        /// </summary>
        public string RepertoireTemplate { get; set; }

        public MoteurImpression(string Repertoire = null)
        {
            RepertoireTemplate = Repertoire ?? @".\Template\";
        }

        public string Generate(JsonImpression impression, EModeSave mode, ETypeDoc typeDoc, string nomFichier, Boolean actualiseSommaire  = false)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            string nomFichierTemp = "";
            // Starts empty. Each element receives the current document, and the variable takes
            // whatever document the element returns, so each element builds on the output of the
            // ones before it in list order.
            WordDocument doc = new WordDocument();

            foreach (JsonElementImpression element in impression.Elements)
            {
                TimeWatcher.Start(element.GetType().Name);
                // An element with no template path gets the engine's directory, written back onto
                // the element itself.
                if (string.IsNullOrWhiteSpace(element.TemplatePath))
                {
                    element.TemplatePath = RepertoireTemplate;
                }
                doc = element.GeneratePage(doc);
            }

            TimeWatcher.Start("Merge");

            switch (mode)
            {
                // AZURE mode leaves the switch without writing anything to disk.
                case EModeSave.AZURE:
                    break;
                case EModeSave.DISQUE:
                default:
                    // FileMode.Create creates the file or truncates an existing one; it is opened
                    // before the output format is checked.
                    FileStream file = new FileStream(nomFichier, FileMode.Create);
                    switch (typeDoc)
                    {
                        case ETypeDoc.PDF:
                            // PDF path: the stream is closed at once because the PDF is later
                            // saved by path, not through this stream.
                            file.Close();
                            // A chart converter is set so that charts inside the Word document can
                            // be rendered during PDF conversion.
                            doc.ChartToImageConverter = new Syncfusion.OfficeChartToImageConverter.ChartToImageConverter();
                            Syncfusion.DocToPDFConverter.DocToPDFConverter converter = new Syncfusion.DocToPDFConverter.DocToPDFConverter();
                            Syncfusion.Pdf.PdfDocument pdfDocument = converter.ConvertToPDF(doc);
                            pdfDocument.Save(nomFichier);
                            // The PDF's resources are released with Close(true), and the Word
                            // document is closed after it.
                            pdfDocument.Close(true);
                            doc.Close();
                            break;
                        // Any type other than PDF, including PNG and PNG2, is saved as DOCX
                        // through the open stream.
                        case ETypeDoc.DOCX:
                        default:
                            //actualisation du sommaire
                            if (actualiseSommaire)
                            {
                                // The table of contents is refreshed only when the caller asks for
                                // it; fields are always updated.
                                doc.UpdateTableOfContents();
                            }

                            //actualisation des paramètres de page
                            doc.UpdateDocumentFields();

                            TimeWatcher.Start("ecriture");

                            //Save it to disk
                            doc.Save(file, Syncfusion.DocIO.FormatType.Docx);
                            break;
                    }

                    file.Close();
                    break;
            }
            return nomFichierTemp;
        }

        /// <summary>
        /// Fills the flux template's first sheet from PeriodeValueEntiere and saves its first chart
        /// as an image at fichierDest.
        /// </summary>
        public void GenerateImageFlux(DataSYVITECGraphFlux graphFlux, String fichierDest)
        {
            TimeWatcher.Start("ouverture excel");

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                //Instantiate the application object
                IApplication application = excelEngine.Excel;

                application.DefaultVersion = ExcelVersion.Xlsx;
                application.ChartToImageConverter = new ChartToImageConverter() { ScalingMode = ScalingMode.Normal };

                // The workbook exists only inside the ExcelEngine using block; the template file
                // itself is only read.
                IWorkbook xlWorkbook = application.Workbooks.Open(RepertoireTemplate + "SYVITECGraphFlux.xlsx");

                IWorksheet worksheet = xlWorkbook.Worksheets[0];

                IChart objChart = ((ITabSheet)xlWorkbook.Worksheets[0]).Charts[0];
                TimeWatcher.Start("Import des données dans excel");

                int nbLigne = graphFlux.PeriodeValueEntiere.Count;
                // The column count comes from the first entry and is used for every row, so each
                // entry needs at least that many values; an empty list makes First throw.
                int nbcol = graphFlux.PeriodeValueEntiere.First().ValueRow.Count;

                // Turns a 1-based column count into a column letter: 64 + 3 gives 'C', so 5
                // entries of 3 values give the range A1:C5. This gives a letter only for 1 to 26
                // columns.
                char ascii = (char)(64 + nbcol);
                objChart.DataRange = objChart.DataRange.Worksheet.Range["A1:" + ascii.ToString() + nbLigne];

                // No header row here: entry i goes to sheet row i + 1 and value j goes to column j
                // + 1.
                for (int i = 0; i < graphFlux.PeriodeValueEntiere.Count; i++)
                {
                    for (int j = 0; j < graphFlux.PeriodeValueEntiere.First().ValueRow.Count; j++)
                    {
                        worksheet.Range[i + 1, j + 1].Value = graphFlux.PeriodeValueEntiere[i].ValueRow[j];
                    }
                }
                objChart.DataRange = objChart.DataRange.Worksheet.Range["A1:" + ascii.ToString() + nbLigne];

                TimeWatcher.Start("génération de l'image");
                MemoryStream stream = new MemoryStream();

                // The image is rendered into memory first, then written to disk in a single call
                // that replaces any existing file.
                objChart.SaveAsImage(stream);

                TimeWatcher.Start("Ecriture de l'image");
                System.IO.File.WriteAllBytes(fichierDest, stream.ToArray());
            }
        }

        /// <summary>
        /// Same flow as GenerateImageFlux, but with a fixed eight-column layout: a label row first,
        /// then one row per entry starting at sheet row 2.
        /// </summary>
        public void GenerateImageFluxStock(DataSYVITECGraphFluxStock graphFlux, String fichierDest)
        {
            TimeWatcher.Start("ouverture excel");

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                //Instantiate the application object
                IApplication application = excelEngine.Excel;

                application.DefaultVersion = ExcelVersion.Xlsx;
                application.ChartToImageConverter = new ChartToImageConverter() { ScalingMode = ScalingMode.Normal };

                IWorkbook xlWorkbook = application.Workbooks.Open(RepertoireTemplate + "SYVITECGraphFluxStock.xlsx");

                IWorksheet worksheet = xlWorkbook.Worksheets[0];

                IChartShape objChart = ((ITabSheet)xlWorkbook.Worksheets[0]).Charts[0];

                // Autofit runs on the template's used range before the data is written, so it
                // sizes columns to the template content.
                worksheet.UsedRange.AutofitColumns();
                TimeWatcher.Start("Import des données dans excel");

                int nbLigne = graphFlux.Rows.Count;

                int nbcolClassique = 8;
                // Eight columns give 'H'. With the header row, the range ends at row nbLigne + 1,
                // e.g. 12 entries give A1:H13.
                char ascii = (char)(64 + nbcolClassique);

                worksheet.Range[1, 1].Value = "";
                worksheet.Range[1, 2].Value = "ecart annuel vs besoin";
                worksheet.Range[1, 3].Value = "Evts sur stock";
                worksheet.Range[1, 4].Value = "Evol stock";
                worksheet.Range[1, 5].Value = "libelle Periode";
                worksheet.Range[1, 6].Value = "courbe Etiquette Evtstock";
                worksheet.Range[1, 7].Value = "etiquette de courbe evts stock";
                worksheet.Range[1, 8].Value = "série 9";

                for (int i = 0; i < nbLigne; i++)
                {
                    worksheet.Range[i + 2, 1].Value = graphFlux.Rows[i].LibellePeriode;
                    worksheet.Range[i + 2, 2].Value = graphFlux.Rows[i].EcartVsBesoin;
                    worksheet.Range[i + 2, 3].Value = graphFlux.Rows[i].EventsStock;
                    worksheet.Range[i + 2, 4].Value = graphFlux.Rows[i].EvolStock;
                    // Column 5 holds "0" for every entry whose period label is not a single space,
                    // and stays empty otherwise.
                    worksheet.Range[i + 2, 5].Value = (graphFlux.Rows[i].LibellePeriode != " ") ? "0" : "";
                    // Column 6 replaces the last three characters of LibelleStock with "000" when
                    // it is longer than three characters, e.g. "12345" becomes "12000". Labels of
                    // three characters or fewer give an empty cell.
                    worksheet.Range[i + 2, 6].Value = (graphFlux.Rows[i].LibelleStock.Length - 3 > 0) ? graphFlux.Rows[i].LibelleStock.Substring(0, graphFlux.Rows[i].LibelleStock.Length - 3) + "000" : "";
                    worksheet.Range[i + 2, 7].Value = graphFlux.Rows[i].LibelleStock;
                    worksheet.Range[i + 2, 8].Value = graphFlux.Rows[i].LibelleEvolStock;

                }
                // The range covers the header row plus all data rows.
                objChart.DataRange = objChart.DataRange.Worksheet.Range["A1:" + ascii.ToString() + (nbLigne + 1).ToString()];

                TimeWatcher.Start("génération de l'image");
                MemoryStream stream = new MemoryStream();
                objChart.SaveAsImage(stream);

                TimeWatcher.Start("Ecriture de l'image");
                System.IO.File.WriteAllBytes(fichierDest, stream.ToArray());
            }
        }

        /// <summary>
        /// Same fixed-layout flow with ten columns. The two DDS values take columns 2 and 3, the
        /// stock values take columns 4 and 5, and the label columns shift one place right; column
        /// 10 is written empty.
        /// </summary>
        public void GenerateImageSuccession(DataSYVITECGraphSuccession graphFlux, String fichierDest)
        {
            TimeWatcher.Start("ouverture excel");

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                //Instantiate the application object
                IApplication application = excelEngine.Excel;

                application.DefaultVersion = ExcelVersion.Xlsx;
                application.ChartToImageConverter = new ChartToImageConverter() { ScalingMode = ScalingMode.Normal };

                IWorkbook xlWorkbook = application.Workbooks.Open(RepertoireTemplate + "SYVITECGraphSuccession.xlsx");

                IWorksheet worksheet = xlWorkbook.Worksheets[0];

                IChartShape objChart = ((ITabSheet)xlWorkbook.Worksheets[0]).Charts[0];

                worksheet.UsedRange.AutofitColumns();
                TimeWatcher.Start("Import des données dans excel");

                int nbLigne = graphFlux.Rows.Count;

                int nbcolClassique = 10;
                // Ten columns give 'J', so the chart range is A1:J(nbLigne + 1).
                char ascii = (char)(64 + nbcolClassique);

                worksheet.Range[1, 1].Value = "";
                worksheet.Range[1, 2].Value = "Droits de succession 1er décès";
                worksheet.Range[1, 3].Value = "Droits de succession 2nd décès";
                worksheet.Range[1, 4].Value = "Patrimoine résiduel";
                worksheet.Range[1, 5].Value = "Patrimoine en cas de vie";
                worksheet.Range[1, 6].Value = "libelle Periode";
                worksheet.Range[1, 7].Value = "courbe Etiquette Evtstock";
                worksheet.Range[1, 8].Value = "etiquette de courbe evts stock";
                worksheet.Range[1, 9].Value = "";
                worksheet.Range[1, 10].Value = "";

                for (int i = 0; i < nbLigne; i++)
                {
                    worksheet.Range[i + 2, 1].Value = graphFlux.Rows[i].LibellePeriode;
                    worksheet.Range[i + 2, 2].Value = graphFlux.Rows[i].DDS1;
                    worksheet.Range[i + 2, 3].Value = graphFlux.Rows[i].DDS2;
                    worksheet.Range[i + 2, 4].Value = graphFlux.Rows[i].EventsStock;
                    worksheet.Range[i + 2, 5].Value = graphFlux.Rows[i].EvolStock;
                    // Same "0" rule as in the flux-stock image, one column further right.
                    worksheet.Range[i + 2, 6].Value = (graphFlux.Rows[i].LibellePeriode != " ") ? "0" : "";
                    worksheet.Range[i + 2, 7].Value = (graphFlux.Rows[i].LibelleStock.Length - 3 > 0) ? graphFlux.Rows[i].LibelleStock.Substring(0, graphFlux.Rows[i].LibelleStock.Length - 3) + "000" : "";
                    worksheet.Range[i + 2, 8].Value = graphFlux.Rows[i].LibelleStock;
                    worksheet.Range[i + 2, 9].Value = graphFlux.Rows[i].LibelleEvolStock;
                    worksheet.Range[i + 2, 10].Value = "";

                }
                objChart.DataRange = objChart.DataRange.Worksheet.Range["A1:" + ascii.ToString() + (nbLigne + 1).ToString()];

                TimeWatcher.Start("génération de l'image");
                MemoryStream stream = new MemoryStream();
                objChart.SaveAsImage(stream);

                TimeWatcher.Start("Ecriture de l'image");
                System.IO.File.WriteAllBytes(fichierDest, stream.ToArray());
            }
        }


        /// <summary>
        /// Same fixed-layout flow with seven columns and range A1:G(nbLigne + 1). It reads
        /// flux-stock data but uses only EventsStock and EvolStock as values, followed by the label
        /// columns.
        /// </summary>
        public void GenerateImageStockMobilisable(DataSYVITECGraphFluxStock graphFlux, String fichierDest)
        {
            TimeWatcher.Start("ouverture excel");

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                //Instantiate the application object
                IApplication application = excelEngine.Excel;

                application.DefaultVersion = ExcelVersion.Xlsx;
                application.ChartToImageConverter = new ChartToImageConverter() { ScalingMode = ScalingMode.Normal };

                IWorkbook xlWorkbook = application.Workbooks.Open(RepertoireTemplate + "SYVITECGraphStockMobilisable.xlsx");

                IWorksheet worksheet = xlWorkbook.Worksheets[0];

                IChartShape objChart = ((ITabSheet)xlWorkbook.Worksheets[0]).Charts[0];

                worksheet.UsedRange.AutofitColumns();
                TimeWatcher.Start("Import des données dans excel");

                int nbLigne = graphFlux.Rows.Count;

                int nbcolClassique = 7;
                char ascii = (char)(64 + nbcolClassique);

                worksheet.Range[1, 1].Value = "";
                worksheet.Range[1, 2].Value = "Patrimoine cédé";
                worksheet.Range[1, 3].Value = "Patrimoine mobilisable";
                worksheet.Range[1, 4].Value = "libelle Periode";
                worksheet.Range[1, 5].Value = "courbe Etiquette Evtstock";
                worksheet.Range[1, 6].Value = "etiquette de courbe evts stock";
                worksheet.Range[1, 7].Value = "série 9";

                for (int i = 0; i < nbLigne; i++)
                {
                    worksheet.Range[i + 2, 1].Value = graphFlux.Rows[i].LibellePeriode;
                    worksheet.Range[i + 2, 2].Value = graphFlux.Rows[i].EventsStock;
                    worksheet.Range[i + 2, 3].Value = graphFlux.Rows[i].EvolStock;
                    worksheet.Range[i + 2, 4].Value = (graphFlux.Rows[i].LibellePeriode != " ") ? "0" : "";
                    // The three-character rule fills column 5 here, as column 6 does in the
                    // flux-stock image.
                    worksheet.Range[i + 2, 5].Value = (graphFlux.Rows[i].LibelleStock.Length - 3 > 0) ? graphFlux.Rows[i].LibelleStock.Substring(0, graphFlux.Rows[i].LibelleStock.Length - 3) + "000" : "";
                    worksheet.Range[i + 2, 6].Value = graphFlux.Rows[i].LibelleStock;
                    worksheet.Range[i + 2, 7].Value = graphFlux.Rows[i].LibelleEvolStock;
                }
                objChart.DataRange = objChart.DataRange.Worksheet.Range["A1:" + ascii.ToString() + (nbLigne + 1).ToString()];

                TimeWatcher.Start("génération de l'image");
                MemoryStream stream = new MemoryStream();
                objChart.SaveAsImage(stream);

                TimeWatcher.Start("Ecriture de l'image");
                System.IO.File.WriteAllBytes(fichierDest, stream.ToArray());
            }
        }
    }
}
