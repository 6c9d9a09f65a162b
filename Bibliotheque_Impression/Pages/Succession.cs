/*
 * Defines the data carried by several chart print elements, and the code that turns two of them
 * into Word pages. Each page class opens its .docx template from TemplatePath and finds a chart
 * embedded in the first section. It replaces that chart's data with a label row plus one row per
 * entry, and returns the document's last section for the caller to merge. resultatSuccession
 * builds a row of strings optionally led by a month/year cell, and DataSYVITECImagePaysage holds a
 * list of file names with a title.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;
using Syncfusion.XlsIO;

namespace Bibliotheque_Impression.Pages
{
    public class resultatSuccession
    {
        public String dateRow { get; set; }

        /// <summary>
        /// Initialized at declaration so the constructor can append to it.
        /// </summary>
        public List<String> ValueRow { get; set; } = new List<String>();

        /// <summary>
        /// A null date is replaced by a year-1200 value used as a marker; only dates with another
        /// year add a leading cell formatted MM/yyyy, so a real date in year 1200 is also skipped.
        /// The given strings follow in order, and a null list makes the loop throw.
        /// </summary>
        public resultatSuccession(DateTime? date, List<String> StringValues)
        {
            DateTime datev = date ?? new DateTime(1200, 1, 1);

            if (datev.Year != 1200)
            {
                ValueRow.Add(datev.ToString("MM/yyyy"));
            }

            foreach (String aValue in StringValues)
            {
                ValueRow.Add(aValue);
            }
        }
    }


    public class DataSYVITECGraphSuccession : DataImpression
    {
        public double LargeurGrapheActif
        {
            get;
            set;
        }

        public double HauteurGrapheActif
        {
            get;
            set;
        }

        /// <summary>
        /// All fields are text and go into chart cells unchanged, except LibelleStock, which also
        /// feeds the three-character rule in the page generators.
        /// </summary>
        public class SerieSuccession
        {
            public String Annee { get; set; }
            public String LibellePeriode { get; set; }
            public String EcartVsBesoin { get; set; }
            public String EventsStock { get; set; }
            public String EvolStock { get; set; }
            public String LibelleEvolStock { get; set; }
            public String LibelleStock { get; set; }
            public String DDS1 { get; set; }
            public String DDS2 { get; set; }

        }
        public List<SerieSuccession> Rows { get; set; } = new List<SerieSuccession>();

        public int nbCol = 7;


        public DataSYVITECGraphSuccession()
        {
        }
    }

    public class SYVITECGraphSuccession : JsonElementImpression
    {
        /// <summary>
        /// The constructor provides an empty instance, so Rows is not null unless Data is replaced.
        /// </summary>
        public DataSYVITECGraphSuccession Data { get; set; }

        public SYVITECGraphSuccession()
        {
            // Marks the element as a chart page and names its template; when TemplatePath is
            // empty, the engine sets it before generation.
            TypeRemplissage = ETypeRemplissage.Graphe;
            NomTemplate = "SYVITECGraphSuccession.docx";
            Data = new DataSYVITECGraphSuccession();
        }

        /// <summary>
        /// When the template name is empty or the file is absent, nothing is loaded and the last
        /// section of the new, unopened document is returned.
        /// </summary>
        internal override List<WSection> GeneratePageGraphe()
        {
            List<WSection> ret = new List<WSection>();
            int nbLigne = Data.Rows.Count;

            // Eight columns per row, matching the labels written in datas[0]; this page uses
            // EcartVsBesoin, EventsStock and EvolStock as values.
            int nbcolClassique = 8;

            WordDocument doc = new WordDocument();

            //chargement du template et des chiffres clefs
            if (NomTemplate != string.Empty && File.Exists(TemplatePath + NomTemplate))
            {
                FileStream streamWord = new FileStream(TemplatePath + NomTemplate, FileMode.Open, FileAccess.Read, FileShare.Read);
                doc.Open(streamWord, Syncfusion.DocIO.FormatType.Docx);
                // The stream is disposed right after Open, so the template file is not held during
                // the rest of the work.
                streamWord.Dispose();

                doc.MailMerge.RemoveEmptyParagraphs = true;
                doc.MailMerge.ClearFields = true;
                doc.MailMerge.RemoveEmptyGroup = true;

                Syncfusion.DocIO.DLS.WChart chrt = null;
                // Only the first section is searched. The break leaves only the inner loop, so the
                // scan goes on through later paragraphs and the chart kept is the first one in the
                // last paragraph that holds a chart. With no chart, chrt stays null and
                // SetChartData throws.
                for (int ip = 0; ip < doc.Sections[0].Paragraphs.Count; ip++)
                {
                    foreach (var entity in doc.Sections[0].Paragraphs[ip].ChildEntities)
                    {
                        if (entity is WChart)
                        {
                            chrt = (Syncfusion.DocIO.DLS.WChart)entity;
                            break;
                        }
                    }
                }
                // Jagged array: index 0 is the label row and entries follow at i + 1, giving
                // nbLigne + 1 rows.
                object[][] datas = new object[nbLigne + 1][];

                datas[0] = new object[nbcolClassique];
                datas[0][0] = "";
                datas[0][1] = "ecart annuel vs besoin";
                datas[0][2] = "Evts sur stock";
                datas[0][3] = "Evol stock";
                datas[0][4] = "libelle Periode";
                datas[0][5] = "courbe Etiquette Evtstock";
                datas[0][6] = "etiquette de courbe evts stock";
                datas[0][7] = "série 9";
                for (int i = 0; i < nbLigne; i++)
                {
                    datas[i + 1] = new object[nbcolClassique];
                    datas[i + 1][0] = Data.Rows[i].LibellePeriode;
                    datas[i + 1][1] = Data.Rows[i].EcartVsBesoin;
                    datas[i + 1][2] = Data.Rows[i].EventsStock;
                    datas[i + 1][3] = Data.Rows[i].EvolStock;
                    datas[i + 1][4] = (Data.Rows[i].LibellePeriode != " ") ? "0" : "";
                    // Same rule as in the Excel images: LibelleStock "12345" gives "12000", and
                    // labels of three characters or fewer give an empty cell.
                    datas[i + 1][5] = (Data.Rows[i].LibelleStock.Length - 3 > 0) ? Data.Rows[i].LibelleStock.Substring(0, Data.Rows[i].LibelleStock.Length - 3) + "000" : "";
                    datas[i + 1][6] = Data.Rows[i].LibelleStock;
                    datas[i + 1][7] = Data.Rows[i].LibelleEvolStock;

                }
                // The new data is set first, then Refresh redraws the chart from it.
                chrt.SetChartData(datas);
                chrt.Refresh();
            }
            // The returned list holds a single entry, the document's last section.
            ret.Add(doc.LastSection);
            return ret;
        }
    }

    public class DataSYVITECGraphStockMobilisable : DataImpression
    {
        public double LargeurGrapheActif
        {
            get;
            set;
        }

        public double HauteurGrapheActif
        {
            get;
            set;
        }

        public class SerieFluxStock
        {
            public String Annee { get; set; }
            public String LibellePeriode { get; set; }
            public String EcartVsBesoin { get; set; }
            public String EventsStock { get; set; }
            public String EvolStock { get; set; }
            public String LibelleEvolStock { get; set; }
            public String LibelleStock { get; set; }

        }
        public List<SerieFluxStock> Rows { get; set; } = new List<SerieFluxStock>();

        public int nbCol = 7;


        public DataSYVITECGraphStockMobilisable()
        {
        }
    }

    public class SYVITECGraphStockMobilisable : JsonElementImpression
    {
        public DataSYVITECGraphStockMobilisable Data { get; set; }

        public SYVITECGraphStockMobilisable()
        {
            TypeRemplissage = ETypeRemplissage.Graphe;
            NomTemplate = "SYVITECGraphStockMobilisable.docx";
            Data = new DataSYVITECGraphStockMobilisable();
        }
        /// <summary>
        /// Same steps as the succession page with a seven-column layout: EventsStock and EvolStock
        /// are the two value columns, followed by the label columns.
        /// </summary>
        internal override List<WSection> GeneratePageGraphe()
        {
            List<WSection> ret = new List<WSection>();
            int nbLigne = Data.Rows.Count;

            int nbcolClassique = 7;

            WordDocument doc = new WordDocument();

            //chargement du template et des chiffres clefs
            if (NomTemplate != string.Empty && File.Exists(TemplatePath + NomTemplate))
            {
                FileStream streamWord = new FileStream(TemplatePath + NomTemplate, FileMode.Open, FileAccess.Read, FileShare.Read);
                doc.Open(streamWord, Syncfusion.DocIO.FormatType.Docx);
                streamWord.Dispose();

                doc.MailMerge.RemoveEmptyParagraphs = true;
                doc.MailMerge.ClearFields = true;
                doc.MailMerge.RemoveEmptyGroup = true;

                Syncfusion.DocIO.DLS.WChart chrt = null;
                // Same chart search: the last paragraph holding a chart decides, and no chart
                // leaves chrt null.
                for (int ip = 0; ip < doc.Sections[0].Paragraphs.Count; ip++)
                {
                    foreach (var entity in doc.Sections[0].Paragraphs[ip].ChildEntities)
                    {
                        if (entity is WChart)
                        {
                            chrt = (Syncfusion.DocIO.DLS.WChart)entity;
                            break;
                        }
                    }
                }

                object[][] datas = new object[nbLigne + 1][];

                datas[0] = new object[nbcolClassique];
                datas[0][0] = "";
                datas[0][1] = "Patrimoine cédé";
                datas[0][2] = "Patrimoine mobilisable";
                datas[0][3] = "libelle Periode";
                datas[0][4] = "courbe Etiquette Evtstock";
                datas[0][5] = "etiquette de courbe evts stock";
                datas[0][6] = "série 9";
                for (int i = 0; i < nbLigne; i++)
                {
                    datas[i + 1] = new object[nbcolClassique];
                    datas[i + 1][0] = Data.Rows[i].LibellePeriode;
                    datas[i + 1][1] = Data.Rows[i].EventsStock;
                    datas[i + 1][2] = Data.Rows[i].EvolStock;
                    datas[i + 1][3] = (Data.Rows[i].LibellePeriode != " ") ? "0" : "";
                    datas[i + 1][4] = (Data.Rows[i].LibelleStock.Length - 3 > 0) ? Data.Rows[i].LibelleStock.Substring(0, Data.Rows[i].LibelleStock.Length - 3) + "000" : "";
                    datas[i + 1][5] = Data.Rows[i].LibelleStock;
                    datas[i + 1][6] = Data.Rows[i].LibelleEvolStock;

                }
                chrt.SetChartData(datas);
                chrt.Refresh();
            }
            ret.Add(doc.LastSection);
            return ret;
        }
    }


    /// <summary>
    /// Holds file names and a title; they default to an empty list and the text "Titre".
    /// </summary>
    public class DataSYVITECImagePaysage : DataImpression
    {
        public List<String> Fichiers { get; set; }

        public String Titre { get; set; }

        public DataSYVITECImagePaysage()
        {
            Fichiers = new List<String>();
            Titre = "Titre";
        }
    }
}
