/*
 * Builds the flux/stock chart page. It opens SYVITECGraphFluxStock.docx, finds its chart and
 * writes a header row plus one row per SerieFluxStock into it as an eight-column grid. It then
 * returns the document's last section. resultatFluxStock works like resultatFlux and puts an
 * optional MM/yyyy label ahead of a list of values. The chart is filled only when the template
 * file is found.
 */
using Bibliotheque_Impression.Facades;
using System;
using System.Collections.Generic;
using System.IO;
using Syncfusion.DocIO.DLS;


namespace Bibliotheque_Impression.Pages
{
    public class resultatFluxStock
    {
        public string dateRow { get; set; }
        public List<string> ValueRow { get; set; } = new List<string>();


        public resultatFluxStock(DateTime? date, List<string> StringValues)
        {

            // A null date, or one in the year 1200, adds no label, so the row holds only the
            // values.
            if (date != null && date.Value.Year!=1200)
            {
                DateTime dt = date.Value;
                ValueRow.Add(dt.ToString("MM/yyyy"));
            }
            foreach (var str in StringValues)
            {                
                ValueRow.Add(str);
            }
        }
    }

    public class DataSYVITECGraphFluxStock : DataImpression
    {
        /// <summary>
        /// Holds one chart row; every value stays a string and reaches the chart as text.
        /// </summary>
        public class SerieFluxStock
        {
            public string Annee { get; set; }
            public string LibellePeriode { get; set; }
            public string EcartVsBesoin { get; set; }
            public string EventsStock { get; set; }
            public string EvolStock { get; set; }
            public string LibelleEvolStock { get; set; }
            public string LibelleStock { get; set; }
        }

        public Double LargeurGrapheActif { get; set; }
        public Double HauteurGrapheActif { get; set; }

        public int nbCol = 7;

        public List<SerieFluxStock> Rows { get; set; } = new List<SerieFluxStock>();
    }

    public class SYVITECGraphFluxStock : JsonElementImpression
    {
        public DataSYVITECGraphFluxStock Data { get; set; }


        public SYVITECGraphFluxStock()
        {
            TypeRemplissage = ETypeRemplissage.Graphe;
            NomTemplate = "SYVITECGraphFluxStock.docx";
            Data = new DataSYVITECGraphFluxStock();
        }

        internal override List<WSection> GeneratePageGraphe()
        {
            var tmpSections = new List<WSection>();
            var ls = Data.Rows.Count;
            // Eight columns: the period label, three series values and four label columns, in the
            // order of the header row below.
            var colLength = 8;
            WordDocument document = new WordDocument();

            if (NomTemplate != String.Empty && File.Exists(TemplatePath + NomTemplate))
            {
                //Open the file as Stream.
                FileStream inputStream = new FileStream(TemplatePath + NomTemplate, FileMode.Open, FileAccess.Read, FileShare.Read);
                document.Open(inputStream, Syncfusion.DocIO.FormatType.Docx);
                //Dispose the stream
                inputStream.Dispose();

                document.MailMerge.RemoveEmptyParagraphs = true;
                document.MailMerge.ClearFields = true;
                document.MailMerge.RemoveEmptyGroup = true;

                WChart chart = null;
                // As in SYVITECGraphFlux, the break leaves only the inner loop, so the chart used
                // is the first one in the last paragraph of section 0 that holds a chart.
                for (int i = 0; i < document.Sections[0].Paragraphs.Count; i++)
                {

                    foreach (var field in document.Sections[0].Paragraphs[i].ChildEntities)
                    {
                        if (field is WChart)
                        {
                            chart = (WChart)field;
                            break;
                        }
                    }
                }

                // Row 0 holds the series headers, so 2 data rows take 3 chart rows.
                Object[][] chartData = new Object[ls + 1][];
                // The header's column 0 is left empty above the period labels that each data row
                // writes in column 0.
                chartData[0] = new Object[colLength];
                chartData[0][0] = "";
                chartData[0][1] = "ecart annuel vs besoin";
                chartData[0][2] = "Evts sur stock";
                chartData[0][3] = "Evol stock";
                chartData[0][4] = "libelle Periode";
                chartData[0][5] = "courbe Etiquette Evtstock";
                chartData[0][6] = "etiquette de courbe evts stock";
                chartData[0][7] = "série 9";
                for (int i = 0; i < ls; i++)
                {
                    chartData[i + 1] = new Object[colLength];
                    chartData[i + 1][0] = Data.Rows[i].LibellePeriode;
                    chartData[i + 1][1] = Data.Rows[i].EcartVsBesoin;
                    chartData[i + 1][2] = Data.Rows[i].EventsStock;
                    chartData[i + 1][3] = Data.Rows[i].EvolStock;
                    // Gives "0" for every row whose LibellePeriode is anything other than a single
                    // space, and an empty cell when it is exactly " ".
                    chartData[i + 1][4] = Data.Rows[i].LibellePeriode!=" "?"0":"";
                    // Keeps all but the last three characters and appends "000": "12345" becomes
                    // "12000" and "1234" becomes "1000". A value of three characters or fewer
                    // gives an empty cell. LibelleStock must not be null, since its Length is
                    // read.
                    chartData[i + 1][5] = Data.Rows[i].LibelleStock.Length-3>0? Data.Rows[i].LibelleStock.Substring(0,Data.Rows[i].LibelleStock.Length-3)+"000": "";
                    chartData[i + 1][6] = Data.Rows[i].LibelleStock;
                    chartData[i + 1][7] = Data.Rows[i].LibelleEvolStock;
                }

                // The data is set before Refresh so that the redraw uses the new rows.
                chart.SetChartData(chartData);
                chart.Refresh();
            }
            tmpSections.Add(document.LastSection);

            return tmpSections;


        }

    }

}
