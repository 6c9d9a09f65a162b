/*
 * Produces the flux chart page. It loads SYVITECGraphFlux.docx, finds the chart in the first
 * section and writes Data.PeriodeValueEntiere into it as a grid of strings. It then returns the
 * document's last section. Each UnePeriodeValues becomes one chart row with no date label.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.IO;

namespace Bibliotheque_Impression.Pages
{
    public class SYVITECGraphFlux : JsonElementImpression
    {
        public DataSYVITECGraphFlux Data { get; set; }

        public SYVITECGraphFlux():base()
        {
            this.TypeRemplissage = ETypeRemplissage.Graphe;
            this.NomTemplate = "SYVITECGraphFlux.docx";
            Data = new DataSYVITECGraphFlux();
        }

        internal override List<WSection> GeneratePageGraphe()
        {
            List<WSection> toRet = new List<WSection>();
            WordDocument wordDocument = new WordDocument();

            #region word
            // The template is read only when a name is set and the file exists under TemplatePath.
            if (NomTemplate != String.Empty && File.Exists(TemplatePath + NomTemplate))
            {
                FileStream fileStreamPath = new FileStream(TemplatePath + NomTemplate, FileMode.Open, FileAccess.Read, FileShare.Read);

                wordDocument.Open(fileStreamPath, FormatType.Docx);
                // The stream is disposed right after Open, and the document is used from then on
                // without it.
                fileStreamPath.Dispose();

                wordDocument.MailMerge.RemoveEmptyParagraphs = true;
                wordDocument.MailMerge.ClearFields = true;
                wordDocument.MailMerge.RemoveEmptyGroup = true;
            }
            #endregion

            #region graphe
            WChart chart = null;
            // The break leaves only the inner loop, so the scan goes on through every paragraph.
            // The chart kept is the first one in the last paragraph that holds a chart: with
            // charts in paragraphs 2 and 5, the one from paragraph 5 is used.
            for (int k = 0; k < wordDocument.Sections[0].Paragraphs.Count; k++)
            {

                foreach (var item in wordDocument.Sections[0].Paragraphs[k].ChildEntities)
                {
                    if (item is WChart)
                    {
                        chart = (WChart)item;
                        break;
                    }
                }
                
            }
            #endregion

            #region En tête 
            int nbRows = -1;
            int nbCol = -1;

            #region generer lines
            List<resultatFlux> listeValueRow = new List<resultatFlux>();
            foreach (UnePeriodeValues data in Data.PeriodeValueEntiere)
            {
                // Passing null as the date stops resultatFlux from adding a date cell, so each
                // chart row is exactly the strings of ValueRow.
                listeValueRow.Add(new resultatFlux(null, data.ValueRow));
            }

            nbRows = listeValueRow.Count;
            // The width comes from the first row. So at least one period is needed, and every row
            // needs at least that many values. Extra values are dropped: with 4 in the first row,
            // a row of 6 keeps only its first 4.
            nbCol = listeValueRow[0].ValueRow.Count;
            #endregion

            object[][] tabObject = new object[nbRows][];

            #region copier les resultats dans tabObject
            for (int item = 0; item < nbRows; item++)
            {
                tabObject[item] = new object[nbCol];
                for (int j = 0; j < nbCol; j++)
                {
                    tabObject[item][j] = listeValueRow[item].ValueRow[j];
                }

            }
            #endregion

            #region set values to chart
            chart.SetChartData(tabObject);
            #endregion

            #region refresh
            // Refresh redraws the chart from the data just set.
            chart.Refresh();
            #endregion
            #endregion

            toRet.Add(wordDocument.LastSection);
            return toRet;
        }
    }
}
