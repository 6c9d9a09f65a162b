// Stand-in for Syncfusion's XlsIO package, which is not served here: opens an .xlsx with
// DocumentFormat.OpenXml (cell values and the charts of each sheet with the range their series
// name), holds the cells in memory and saves a chart as a PNG drawn from its data range.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Xlsx }

    public class ExcelEngine : IDisposable
    {
        public IApplication Excel { get; } = new Application();

        /// <summary>
        /// Releases nothing in this stub, while Syncfusion's ExcelEngine frees the resources it
        /// holds on Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        Syncfusion.ExcelChartToImageConverter.ChartToImageConverter ChartToImageConverter { get; set; }
        Workbooks Workbooks { get; }
    }

    internal class Application : IApplication
    {
        public ExcelVersion DefaultVersion { get; set; }
        public Syncfusion.ExcelChartToImageConverter.ChartToImageConverter ChartToImageConverter { get; set; }
        public Workbooks Workbooks { get; }

        internal Application()
        {
            Workbooks = new Workbooks();
        }
    }

    public class Workbooks
    {
        public IWorkbook Open(string chemin)
        {
            var classeur = new Classeur();
            using (var doc = SpreadsheetDocument.Open(chemin, false))
            {
                var partage = doc.WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<X.SharedStringItem>().Select(s => s.InnerText).ToList();
                foreach (var s in doc.WorkbookPart.Workbook.Sheets.Elements<X.Sheet>())
                {
                    var part = (WorksheetPart)doc.WorkbookPart.GetPartById(s.Id);
                    var feuille = new Feuille();
                    foreach (var cellule in part.Worksheet.Descendants<X.Cell>())
                    {
                        int ligne, colonne;
                        Feuille.Adresse(cellule.CellReference, out ligne, out colonne);
                        string valeur = cellule.DataType?.Value == X.CellValues.SharedString ? partage[int.Parse(cellule.CellValue.Text)] : cellule.DataType?.Value == X.CellValues.InlineString ? cellule.InlineString.InnerText : cellule.CellValue?.Text;
                        feuille.Cellules[Tuple.Create(ligne, colonne)] = valeur;
                    }
                    foreach (var graphe in part.DrawingsPart?.ChartParts ?? Enumerable.Empty<ChartPart>())
                    {
                        XDocument x;
                        using (var flux = graphe.GetStream())
                            x = XDocument.Load(flux);
                        feuille.Charts.Add(new Graphe(feuille, x));
                    }
                    classeur.Worksheets.Add(feuille);
                }
            }
            return classeur;
        }
    }

    public interface IWorkbook
    {
        List<IWorksheet> Worksheets { get; }
    }

    internal class Classeur : IWorkbook
    {
        public List<IWorksheet> Worksheets { get; } = new List<IWorksheet>();
    }

    public interface ITabSheet
    {
        List<IChartShape> Charts { get; }
    }

    public interface IWorksheet
    {
        IRange Range { get; }
        IRange UsedRange { get; }
    }

    internal class Feuille : IWorksheet, ITabSheet
    {
        internal readonly Dictionary<Tuple<int, int>, string> Cellules = new Dictionary<Tuple<int, int>, string>();
        public List<IChartShape> Charts { get; } = new List<IChartShape>();

        public IRange Range { get { return new Plage(this, 1, 1, 1, 1); } }

        public IRange UsedRange
        {
            get
            {
                var cles = Cellules.Keys.DefaultIfEmpty(Tuple.Create(1, 1)).ToList();
                return new Plage(this, cles.Min(k => k.Item1), cles.Min(k => k.Item2), cles.Max(k => k.Item1), cles.Max(k => k.Item2));
            }
        }

        internal static void Adresse(string reference, out int ligne, out int colonne)
        {
            var m = Regex.Match(reference.Replace("$", ""), "([A-Z]+)(\\d+)");
            colonne = m.Groups[1].Value.Aggregate(0, (t, c) => t * 26 + c - 'A' + 1);
            ligne = int.Parse(m.Groups[2].Value);
        }
    }

    public interface IRange
    {
        IRange this[int ligne, int colonne] { get; }
        IRange this[string adresse] { get; }
        string Value { get; set; }
        IWorksheet Worksheet { get; }
        void AutofitColumns();
    }

    /// <summary>
    /// A block of cells: Value reads and writes its first cell.
    /// </summary>
    internal class Plage : IRange
    {
        internal readonly Feuille Feuille;
        internal readonly int Ligne1, Colonne1, Ligne2, Colonne2;

        internal Plage(Feuille feuille, int l1, int c1, int l2, int c2)
        {
            Feuille = feuille;
            Ligne1 = l1;
            Colonne1 = c1;
            Ligne2 = l2;
            Colonne2 = c2;
        }

        public IRange this[int ligne, int colonne] { get { return new Plage(Feuille, ligne, colonne, ligne, colonne); } }

        public IRange this[string adresse]
        {
            get
            {
                var bornes = adresse.Split(':');
                int l1, c1, l2, c2;
                Feuille.Adresse(bornes[0], out l1, out c1);
                Feuille.Adresse(bornes.Last(), out l2, out c2);
                return new Plage(Feuille, l1, c1, l2, c2);
            }
        }

        public string Value
        {
            get { string v; return Feuille.Cellules.TryGetValue(Tuple.Create(Ligne1, Colonne1), out v) ? v : ""; }
            // Unlike this stub, which stores the string as given, Syncfusion's Value setter parses
            // numbers and dates and writes every cell of the range.
            set { Feuille.Cellules[Tuple.Create(Ligne1, Colonne1)] = value; }
        }

        public IWorksheet Worksheet { get { return Feuille; } }

        /// <summary>
        /// Column widths only matter to a sheet that is shown; the chart image does not use them.
        /// </summary>
        public void AutofitColumns()
        {
        }

        internal object[][] Tableau()
        {
            return Enumerable.Range(Ligne1, Ligne2 - Ligne1 + 1).Select(l => Enumerable.Range(Colonne1, Colonne2 - Colonne1 + 1).Select(c => Feuille.Cellules.TryGetValue(Tuple.Create(l, c), out var v) ? (object)v : null).ToArray()).ToArray();
        }
    }

    public interface IChart
    {
        IRange DataRange { get; set; }
        void SaveAsImage(Stream flux);
    }

    public interface IChartShape : IChart
    {
    }

    /// <summary>
    /// A chart of a sheet: its data range starts as the block that its series formulas cover.
    /// </summary>
    internal class Graphe : IChartShape
    {
        private readonly bool Barres;
        public IRange DataRange { get; set; }

        internal Graphe(Feuille feuille, XDocument x)
        {
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            Barres = Graphique.Barres(x);
            var cellules = x.Descendants(c + "ser").Descendants(c + "f").SelectMany(f => f.Value.Split('!').Last().Split(':')).Select(a => { int l, co; Feuille.Adresse(a, out l, out co); return Tuple.Create(l, co); }).ToList();
            DataRange = cellules.Count == 0 ? feuille.UsedRange : new Plage(feuille, cellules.Min(t => t.Item1), cellules.Min(t => t.Item2), cellules.Max(t => t.Item1), cellules.Max(t => t.Item2));
        }

        public void SaveAsImage(Stream flux)
        {
            Graphique.Dessiner(((Plage)DataRange).Tableau(), Barres, flux);
        }
    }
}
