// Stand-in for Syncfusion's chart-to-image converters (ExcelChartToImageConverter and
// OfficeChartToImageConverter), which are not served here: a plain renderer that draws a chart
// from its data table with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Syncfusion
{
    /// <summary>
    /// Draws a chart as a 900 by 500 PNG from its data table. Barres tells whether the first plot
    /// group with series is a bar group. Nombre reads non-blank text as a number in the current
    /// culture, then in the invariant one. Dessiner keeps only columns holding at least one number
    /// and scales every value so that zero always lies within the axis range. It then draws
    /// gridlines, category labels, one bar set or broken line per column and a legend.
    /// </summary>
    internal static class Graphique
    {
        internal static readonly Color[] Couleurs = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.MediumPurple, Color.SaddleBrown, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan };

        /// <summary>
        /// True when the chart's first plot group is a bar chart; any other group is drawn as
        /// lines.
        /// </summary>
        internal static bool Barres(XDocument x)
        {
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            return x.Descendants(c + "plotArea").Elements().First(e => e.Elements(c + "ser").Any()).Name.LocalName.StartsWith("bar");
        }

        internal static bool Nombre(string texte, out double valeur)
        {
            valeur = 0;
            return !string.IsNullOrWhiteSpace(texte) && (double.TryParse(texte, NumberStyles.Float, CultureInfo.CurrentCulture, out valeur) || double.TryParse(texte, NumberStyles.Float, CultureInfo.InvariantCulture, out valeur));
        }

        /// <summary>
        /// Row 0: series names from column 1 on; column 0: category labels; each numeric cell is
        /// a point, text and empty cells are gaps. One bar or line series per column.
        /// </summary>
        internal static void Dessiner(object[][] table, bool barres, Stream sortie)
        {
            int n = table.Length - 1, m = table.Max(l => l.Length) - 1;
            var valeurs = new double?[m, Math.Max(n, 0)];
            for (int i = 0; i < n; i++)
                for (int k = 0; k < m; k++)
                {
                    double v;
                    if (k + 1 < table[i + 1].Length && Nombre(Convert.ToString(table[i + 1][k + 1]), out v))
                        valeurs[k, i] = v;
                }
            var presentes = Enumerable.Range(0, m).Where(k => Enumerable.Range(0, n).Any(i => valeurs[k, i].HasValue)).ToList();
            var toutes = presentes.SelectMany(k => Enumerable.Range(0, n).Where(i => valeurs[k, i].HasValue).Select(i => valeurs[k, i].Value)).ToList();
            const int largeur = 900, hauteur = 500;
            double min = Math.Min(0, toutes.DefaultIfEmpty(0).Min()), max = Math.Max(0, toutes.DefaultIfEmpty(1).Max());
            if (max - min < 1e-9)
                max = min + 1;
            using (var image = new Bitmap(largeur, hauteur))
            using (var g = Graphics.FromImage(image))
            using (var police = new Font(FontFamily.GenericSansSerif, 8))
            {
                g.Clear(Color.White);
                var zone = new RectangleF(70, 20, largeur - 270, hauteur - 80);
                Func<double, float> y = v => (float)(zone.Bottom - (v - min) / (max - min) * zone.Height);
                for (int t = 0; t <= 5; t++)
                {
                    double v = min + (max - min) * t / 5;
                    g.DrawLine(Pens.Gainsboro, zone.Left, y(v), zone.Right, y(v));
                    g.DrawString(v.ToString("N0"), police, Brushes.Black, 2, y(v) - 6);
                }
                g.DrawLine(Pens.Black, zone.Left, y(0), zone.Right, y(0));
                g.DrawLine(Pens.Black, zone.Left, zone.Top, zone.Left, zone.Bottom);
                float pas = n == 0 ? 0 : zone.Width / n;
                for (int i = 0, saut = Math.Max(1, n / 12); i < n; i += saut)
                    g.DrawString(Convert.ToString(table[i + 1][0]), police, Brushes.Black, zone.Left + pas * i, zone.Bottom + 4);
                for (int s = 0; s < presentes.Count; s++)
                {
                    int k = presentes[s];
                    var couleur = Couleurs[s % Couleurs.Length];
                    using (var pinceau = new SolidBrush(couleur))
                    using (var crayon = new Pen(couleur, 2))
                    {
                        PointF? precedent = null;
                        for (int i = 0; i < n; i++)
                        {
                            if (!valeurs[k, i].HasValue)
                            {
                                precedent = null;
                                continue;
                            }
                            float yv = y(valeurs[k, i].Value);
                            if (barres)
                            {
                                float l = pas / (presentes.Count + 1);
                                g.FillRectangle(pinceau, zone.Left + pas * i + l * (s + 0.5f), Math.Min(yv, y(0)), Math.Max(l, 1), Math.Abs(y(0) - yv));
                                continue;
                            }
                            var point = new PointF(zone.Left + pas * (i + 0.5f), yv);
                            if (precedent.HasValue)
                                g.DrawLine(crayon, precedent.Value, point);
                            else
                                g.FillEllipse(pinceau, point.X - 2, point.Y - 2, 4, 4);
                            precedent = point;
                        }
                        g.FillRectangle(pinceau, largeur - 190, 20 + s * 18, 10, 10);
                        g.DrawString(Convert.ToString(table[0].ElementAtOrDefault(k + 1)), police, Brushes.Black, largeur - 175, 18 + s * 18);
                    }
                }
                image.Save(sortie, ImageFormat.Png);
            }
        }
    }
}

namespace Syncfusion.ExcelChartToImageConverter
{
    public enum ScalingMode { Normal }

    /// <summary>
    /// Only the ScalingMode setting is kept and the class has no conversion method; charts are
    /// drawn here by Graphique from their data rather than rendered by the converter.
    /// </summary>
    public class ChartToImageConverter
    {
        public ScalingMode ScalingMode { get; set; }
    }
}

namespace Syncfusion.OfficeChartToImageConverter
{
    public class ChartToImageConverter
    {
    }
}
