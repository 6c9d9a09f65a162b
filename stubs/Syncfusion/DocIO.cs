// Stand-in for Syncfusion's DocIO package (Syncfusion.DocIO, Syncfusion.DocIO.DLS), which is not
// served here: only the members that the project calls. The .docx file is read and written by
// DocumentFormat.OpenXml; the sections, paragraphs, tables, styles and charts are kept as its
// elements.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Syncfusion.Licensing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO
{
    public enum FormatType { Docx }
}

namespace Syncfusion.DocIO.DLS
{
    public enum PageOrientation { Portrait, Landscape }
    public enum HorizontalAlignment { Left, Center, Right, Justify }
    public enum VerticalAlignment { Top, Middle, Bottom }
    public enum BorderStyle { None, Single }
    public enum CellMerge { None, Start, Continue }
    public enum ConditionalFormattingType { FirstRow, OddColumnBanding, OddRowBanding }
    public enum SectionBreakCode { NewPage, NoBreak }
    public enum BreakType { LineBreak, PageBreak }
    public enum HorizontalOrigin { Page, Margin, Column }
    public enum VerticalOrigin { Page, Margin, Paragraph, Line }
    public enum TextWrappingStyle { Inline, InFrontOfText }
    public enum ShapeHorizontalAlignment { None, Left, Center, Right }

    public class WordDocument
    {
        internal WordprocessingDocument Paquet;
        public List<WSection> Sections { get; } = new List<WSection>();
        public MailMerge MailMerge { get; }
        public Syncfusion.OfficeChartToImageConverter.ChartToImageConverter ChartToImageConverter { get; set; }

        public WordDocument()
        {
            MailMerge = new MailMerge(this);
            Paquet = WordprocessingDocument.Create(new MemoryStream(), WordprocessingDocumentType.Document);
            Paquet.AddMainDocumentPart().Document = new W.Document(new W.Body());
            Styles();
        }

        public WSection LastSection { get { return Sections.LastOrDefault(); } }

        public void Open(string chemin)
        {
            using (var fs = File.OpenRead(chemin))
                Open(fs, FormatType.Docx);
        }

        /// <summary>
        /// Reads the body into sections, cut at each section break; complex MERGEFIELD fields are
        /// turned into simple fields so that the merge sees one form.
        /// </summary>
        public void Open(Stream flux, FormatType format)
        {
            var copie = new MemoryStream();
            flux.CopyTo(copie);
            copie.Position = 0;
            Paquet = WordprocessingDocument.Open(copie, true);
            Styles();
            Sections.Clear();
            var corps = new W.Body();
            foreach (var e in Paquet.MainDocumentPart.Document.Body.ChildElements)
            {
                var sp = e as W.SectionProperties ?? (e as W.Paragraph)?.ParagraphProperties?.GetFirstChild<W.SectionProperties>();
                if (!(e is W.SectionProperties))
                {
                    var c = e.CloneNode(true);
                    (c as W.Paragraph)?.ParagraphProperties?.RemoveAllChildren<W.SectionProperties>();
                    corps.Append(c);
                }
                if (sp != null)
                {
                    Sections.Add(new WSection(this, corps, (W.SectionProperties)sp.CloneNode(true)));
                    corps = new W.Body();
                }
            }
            if (corps.HasChildren)
                Sections.Add(new WSection(this, corps, null));
            foreach (var p in TousParagraphes().ToList())
                SimplifierChamps(p);
        }

        private static void SimplifierChamps(W.Paragraph p)
        {
            var runs = p.Elements<W.Run>().ToList();
            for (int i = 0; i < runs.Count; i++)
            {
                if (runs[i].GetFirstChild<W.FieldChar>()?.FieldCharType?.Value != W.FieldCharValues.Begin)
                    continue;
                int j = runs.FindIndex(i, r => r.GetFirstChild<W.FieldChar>()?.FieldCharType?.Value == W.FieldCharValues.End);
                if (j < 0)
                    return;
                var morceaux = runs.GetRange(i, j - i + 1);
                string instr = string.Concat(morceaux.SelectMany(r => r.Elements<W.FieldCode>()).Select(f => f.Text));
                if (instr.Trim().StartsWith("MERGEFIELD"))
                {
                    var champ = new W.SimpleField { Instruction = instr };
                    int sep = morceaux.FindIndex(r => r.GetFirstChild<W.FieldChar>()?.FieldCharType?.Value == W.FieldCharValues.Separate);
                    foreach (var r in morceaux.Skip(sep + 1).Where(r => r.GetFirstChild<W.Text>() != null))
                        champ.Append(r.CloneNode(true));
                    runs[i].InsertBeforeSelf(champ);
                    morceaux.ForEach(r => r.Remove());
                }
                i = j;
            }
        }

        internal W.Styles Styles()
        {
            var main = Paquet.MainDocumentPart;
            var part = main.StyleDefinitionsPart ?? main.AddNewPart<StyleDefinitionsPart>();
            if (part.Styles == null)
                part.Styles = new W.Styles();
            return part.Styles;
        }

        internal W.Style TrouverStyle(string nom)
        {
            return Styles().Elements<W.Style>().FirstOrDefault(s => s.StyleName?.Val?.Value == nom || s.StyleId?.Value == nom);
        }

        internal string IdStyle(string nom)
        {
            return TrouverStyle(nom)?.StyleId?.Value ?? nom;
        }

        private W.Style NouveauStyle(string nom, W.StyleValues type)
        {
            var style = TrouverStyle(nom);
            if (style == null)
            {
                style = new W.Style(new W.StyleName { Val = nom }) { Type = type, StyleId = nom, CustomStyle = true };
                Styles().Append(style);
            }
            return style;
        }

        public WTableStyle AddTableStyle(string nom)
        {
            return new WTableStyle(NouveauStyle(nom, W.StyleValues.Table));
        }

        public IWParagraphStyle AddParagraphStyle(string nom)
        {
            return new WParagraphStyle(NouveauStyle(nom, W.StyleValues.Paragraph));
        }

        public IWSection AddSection()
        {
            var section = new WSection(this, new W.Body(), null);
            Sections.Add(section);
            return section;
        }

        /// <summary>
        /// Appends a copy of the section; from another document, the parts (pictures, charts,
        /// headers) and the styles that it names come along.
        /// </summary>
        public void ImportSection(IWSection source)
        {
            var s = (WSection)source;
            var copie = new WSection(this, (W.Body)s.Corps.CloneNode(true), (W.SectionProperties)s.Proprietes.CloneNode(true));
            if (s.Document != this)
            {
                var parts = new Dictionary<string, string>();
                foreach (var e in copie.Corps.Descendants().Concat(copie.Proprietes.Descendants()).ToList())
                {
                    foreach (var a in e.GetAttributes().Where(x => x.NamespaceUri == "http://schemas.openxmlformats.org/officeDocument/2006/relationships"))
                    {
                        if (!parts.ContainsKey(a.Value))
                        {
                            var part = s.Document.Paquet.MainDocumentPart.Parts.Where(p => p.RelationshipId == a.Value).Select(p => p.OpenXmlPart).FirstOrDefault();
                            parts[a.Value] = part == null ? a.Value : Paquet.MainDocumentPart.GetIdOfPart(Paquet.MainDocumentPart.AddPart(part));
                        }
                        e.SetAttribute(new OpenXmlAttribute(a.Prefix, a.LocalName, a.NamespaceUri, parts[a.Value]));
                    }
                    if (e is W.ParagraphStyleId || e is W.TableStyle || e is W.RunStyle)
                        CopierStyle(s.Document, e.GetAttributes().First(x => x.LocalName == "val").Value);
                }
            }
            Sections.Add(copie);
        }

        private void CopierStyle(WordDocument source, string id)
        {
            var style = source.Styles().Elements<W.Style>().FirstOrDefault(x => x.StyleId?.Value == id);
            if (style == null || Styles().Elements<W.Style>().Any(x => x.StyleId?.Value == id))
                return;
            Styles().Append(style.CloneNode(true));
            if (style.BasedOn?.Val != null)
                CopierStyle(source, style.BasedOn.Val.Value);
        }

        internal IEnumerable<W.Paragraph> TousParagraphes()
        {
            return Sections.SelectMany(s => s.Corps.Descendants<W.Paragraph>());
        }

        /// <summary>
        /// Fills each table of contents with the text of the paragraphs whose style its \t switch
        /// (or \o, for heading styles) names, in document order.
        /// </summary>
        public void UpdateTableOfContents()
        {
            foreach (var code in TousParagraphes().SelectMany(p => p.Descendants<W.FieldCode>()).Where(f => f.Text.Trim().StartsWith("TOC")).ToList())
            {
                var styles = new List<string>();
                var t = System.Text.RegularExpressions.Regex.Match(code.Text, "\\\\t \"([^\"]*)\"");
                if (t.Success)
                {
                    var morceaux = t.Groups[1].Value.Split(';', ',');
                    for (int i = 0; i + 1 < morceaux.Length; i += 2)
                        styles.Add(IdStyle(morceaux[i]));
                }
                var o = System.Text.RegularExpressions.Regex.Match(code.Text, "\\\\o \"(\\d)-(\\d)\"");
                for (int n = o.Success ? int.Parse(o.Groups[1].Value) : 1; o.Success && n <= int.Parse(o.Groups[2].Value); n++)
                    styles.Add(IdStyle("heading " + n));
                var entrees = TousParagraphes().Where(p => styles.Contains(p.ParagraphProperties?.ParagraphStyleId?.Val?.Value) && p.InnerText.Trim() != "").Select(p => p.InnerText.Trim()).ToList();
                var debut = (W.Run)code.Parent;
                var fin = debut.ElementsAfter().OfType<W.Run>().First(r => r.GetFirstChild<W.FieldChar>()?.FieldCharType?.Value == W.FieldCharValues.End);
                var sep = debut.ElementsAfter().OfType<W.Run>().First(r => r.GetFirstChild<W.FieldChar>() != null);
                foreach (var r in sep.ElementsAfter().TakeWhile(r => r != fin).ToList())
                    r.Remove();
                // The entries go in as plain lines, one per heading, with no page numbers and no
                // hyperlinks. DocIO instead lays out the pages so that each entry carries its page
                // number.
                var resultat = new W.Run();
                AjouterTexte(resultat, string.Join("\n", entrees));
                fin.InsertBeforeSelf(resultat);
            }
        }

        /// <summary>
        /// Refreshes the simple DATE and TIME fields; the other fields need a page layout.
        /// </summary>
        public void UpdateDocumentFields()
        {
            foreach (var f in TousParagraphes().SelectMany(p => p.Descendants<W.SimpleField>()).ToList())
            {
                var instr = f.Instruction?.Value.Trim() ?? "";
                if (instr.StartsWith("DATE") || instr.StartsWith("TIME"))
                {
                    f.RemoveAllChildren<W.Run>();
                    // The field's own format switch is ignored: dates always come out as
                    // dd/MM/yyyy and times as HH:mm. DocIO formats the refreshed value by the
                    // switch in the field code.
                    f.Append(new W.Run(new W.Text(DateTime.Now.ToString(instr.StartsWith("DATE") ? "dd/MM/yyyy" : "HH:mm"))));
                }
            }
        }

        /// <summary>
        /// Writes every section into the body; while no licence is registered, the first line of
        /// the document says so.
        /// </summary>
        public void Save(Stream flux, FormatType format)
        {
            var corps = new W.Body();
            if (!SyncfusionLicenseProvider.Enregistree)
                corps.Append(new W.Paragraph(new W.Run(new W.Text(SyncfusionLicenseProvider.MessageSansLicence))));
            foreach (var s in Sections)
            {
                foreach (var e in s.Corps.ChildElements)
                    corps.Append(e.CloneNode(true));
                if (s == LastSection)
                    corps.Append(s.Proprietes.CloneNode(true));
                else
                    corps.Append(new W.Paragraph(new W.ParagraphProperties(s.Proprietes.CloneNode(true))));
            }
            foreach (var cellule in corps.Descendants<W.TableCell>().Where(c => !c.Elements<W.Paragraph>().Any()).ToList())
                cellule.Append(new W.Paragraph());
            // Drawings brought from several templates are numbered anew, as a reader wants each id once.
            int numero = 1;
            foreach (var dessin in corps.Descendants().Where(e => e.LocalName == "docPr"))
                dessin.SetAttribute(new OpenXmlAttribute("id", "", (numero++).ToString()));
            Paquet.MainDocumentPart.Document.Body = corps;
            Paquet.MainDocumentPart.Document.Save();
            using (Paquet.Clone(flux)) { }
        }

        public void Close()
        {
            Paquet.Dispose();
        }

        internal static void AjouterTexte(W.Run r, string texte)
        {
            var lignes = texte.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lignes.Length; i++)
            {
                if (i > 0)
                    r.Append(new W.Break());
                r.Append(new W.Text(lignes[i]) { Space = SpaceProcessingModeValues.Preserve });
            }
        }

        internal static T Enfant<T>(OpenXmlElement parent) where T : OpenXmlElement, new()
        {
            var e = parent.GetFirstChild<T>();
            if (e == null)
            {
                e = new T();
                ((OpenXmlCompositeElement)parent).AddChild(e);
            }
            return e;
        }

        internal static void Remplacer<T>(OpenXmlElement parent, T e) where T : OpenXmlElement
        {
            parent.RemoveAllChildren<T>();
            ((OpenXmlCompositeElement)parent).AddChild(e);
        }

        internal static string Hex(Color c)
        {
            return c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }
    }

    public interface IWSection
    {
        IWParagraph AddParagraph();
        IWTable AddTable();
        List<WParagraph> Paragraphs { get; }
        WPageSetup PageSetup { get; }
        WHeadersFooters HeadersFooters { get; }
    }

    public class WSection : IWSection
    {
        internal WordDocument Document;
        internal W.Body Corps;
        internal W.SectionProperties Proprietes;

        internal WSection(WordDocument document, W.Body corps, W.SectionProperties proprietes)
        {
            Document = document;
            Corps = corps;
            Proprietes = proprietes ?? new W.SectionProperties(new W.PageSize { Width = 11906, Height = 16838 }, new W.PageMargin { Top = 1134, Bottom = 1134, Left = 1134, Right = 1134, Header = 708, Footer = 708, Gutter = 0 });
        }

        public List<WParagraph> Paragraphs { get { return Corps.Elements<W.Paragraph>().Select(p => new WParagraph(Document, p)).ToList(); } }
        public WPageSetup PageSetup { get { return new WPageSetup(Proprietes); } }
        public WHeadersFooters HeadersFooters { get { return new WHeadersFooters(Proprietes); } }

        public SectionBreakCode BreakCode
        {
            get { return Proprietes.GetFirstChild<W.SectionType>()?.Val?.Value == W.SectionMarkValues.Continuous ? SectionBreakCode.NoBreak : SectionBreakCode.NewPage; }
            set { WordDocument.Remplacer(Proprietes, new W.SectionType { Val = value == SectionBreakCode.NoBreak ? W.SectionMarkValues.Continuous : W.SectionMarkValues.NextPage }); }
        }

        public IWParagraph AddParagraph()
        {
            return new WParagraph(Document, Corps.AppendChild(new W.Paragraph()));
        }

        public IWTable AddTable()
        {
            return new WTable(Document, Corps.AppendChild(new W.Table(new W.TableProperties(new W.TableWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" }), new W.TableGrid())));
        }
    }

    public class WPageSetup
    {
        private readonly W.SectionProperties P;
        internal WPageSetup(W.SectionProperties p) { P = p; }

        public PageOrientation Orientation
        {
            get { var t = P.GetFirstChild<W.PageSize>(); return t != null && (t.Orient?.Value == W.PageOrientationValues.Landscape || t.Width > t.Height) ? PageOrientation.Landscape : PageOrientation.Portrait; }
            set
            {
                bool paysage = value == PageOrientation.Landscape;
                WordDocument.Remplacer(P, new W.PageSize { Width = paysage ? 16838U : 11906U, Height = paysage ? 11906U : 16838U, Orient = paysage ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait });
            }
        }
    }

    public class WHeadersFooters
    {
        private readonly W.SectionProperties P;
        internal WHeadersFooters(W.SectionProperties p) { P = p; }
        public WHeaderFooter Header { get { return new WHeaderFooter(P, true); } }
        public WHeaderFooter Footer { get { return new WHeaderFooter(P, false); } }
    }

    /// <summary>
    /// Linking to the previous section drops this section's own header or footer references.
    /// </summary>
    public class WHeaderFooter
    {
        private readonly W.SectionProperties P;
        private readonly bool Entete;
        internal WHeaderFooter(W.SectionProperties p, bool entete) { P = p; Entete = entete; }

        public bool LinkToPrevious
        {
            get { return Entete ? !P.Elements<W.HeaderReference>().Any() : !P.Elements<W.FooterReference>().Any(); }
            set
            {
                // Setting false does nothing here, so a section without its own references still
                // reads back as linked. In DocIO, false unlinks the section so that it keeps a
                // header or footer of its own.
                if (value && Entete)
                    P.RemoveAllChildren<W.HeaderReference>();
                else if (value)
                    P.RemoveAllChildren<W.FooterReference>();
            }
        }
    }

    public abstract class Entity
    {
    }

    public class Break : Entity
    {
    }

    public class WField : Entity
    {
    }

    public interface IWParagraph
    {
        IWTextRange AppendText(string texte);
        void ApplyStyle(string nom);
        WParagraphFormat ParagraphFormat { get; }
        void AppendBreak(BreakType type);
        IWPicture AppendPicture(Image image);
        TableOfContent AppendTOC(int bas, int haut);
    }

    public class WParagraph : Entity, IWParagraph
    {
        internal WordDocument Document;
        internal W.Paragraph P;
        internal WParagraph(WordDocument document, W.Paragraph p) { Document = document; P = p; }

        public List<Entity> ChildEntities
        {
            get
            {
                var liste = new List<Entity>();
                foreach (var e in P.ChildElements)
                {
                    var r = e as W.Run;
                    var chart = r?.Descendants<DocumentFormat.OpenXml.Drawing.Charts.ChartReference>().FirstOrDefault();
                    if (e is W.SimpleField)
                        liste.Add(new WField());
                    else if (chart != null)
                        liste.Add(new WChart(Document, chart.Id));
                    else if (r?.GetFirstChild<W.Drawing>() != null)
                        liste.Add(new WPicture(r));
                    else if (r?.GetFirstChild<W.Break>() != null && r.GetFirstChild<W.Text>() == null)
                        liste.Add(new Break());
                    else if (r != null)
                        liste.Add(new WTextRange(r));
                }
                return liste;
            }
        }

        private W.ParagraphProperties Proprietes { get { return P.ParagraphProperties ?? (P.ParagraphProperties = new W.ParagraphProperties()); } }

        public WParagraphFormat ParagraphFormat { get { return new WParagraphFormat(Proprietes, P); } }

        public IWTextRange AppendText(string texte)
        {
            var r = P.AppendChild(new W.Run());
            WordDocument.AjouterTexte(r, texte);
            return new WTextRange(r);
        }

        public void ApplyStyle(string nom)
        {
            Proprietes.ParagraphStyleId = new W.ParagraphStyleId { Val = Document.IdStyle(nom) };
        }

        public void AppendBreak(BreakType type)
        {
            P.AppendChild(new W.Run(new W.Break { Type = type == BreakType.PageBreak ? W.BreakValues.Page : W.BreakValues.TextWrapping }));
        }

        /// <summary>
        /// The picture is stored as PNG and placed inline, at its size in points.
        /// </summary>
        public IWPicture AppendPicture(Image image)
        {
            var part = Document.Paquet.MainDocumentPart.AddImagePart(ImagePartType.Png);
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                part.FeedData(ms);
            }
            string id = Document.Paquet.MainDocumentPart.GetIdOfPart(part);
            const string modele = "<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\"><wp:extent cx=\"1\" cy=\"1\"/><wp:docPr id=\"1\" name=\"Image\"/><a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:nvPicPr><pic:cNvPr id=\"0\" name=\"Image.png\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"{0}\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"1\" cy=\"1\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing>";
            var r = P.AppendChild(new W.Run(new W.Drawing(string.Format(modele, id))));
            var picture = new WPicture(r);
            picture.Width = image.Width * 72f / image.HorizontalResolution;
            picture.Height = image.Height * 72f / image.VerticalResolution;
            return picture;
        }

        /// <summary>
        /// A TOC field whose result UpdateTableOfContents fills.
        /// </summary>
        public TableOfContent AppendTOC(int bas, int haut)
        {
            var code = new W.FieldCode(" TOC \\o \"" + bas + "-" + haut + "\" \\h \\z ") { Space = SpaceProcessingModeValues.Preserve };
            P.Append(new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }), new W.Run(code),
                new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate }), new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End }));
            return new TableOfContent(code);
        }
    }

    public class TableOfContent : Entity
    {
        private readonly W.FieldCode Code;
        internal TableOfContent(W.FieldCode code) { Code = code; }

        public bool UseHeadingStyles
        {
            get { return Code.Text.Contains("\\o"); }
            // Setting true adds no \o switch back, so once it is removed the getter stays false.
            // In DocIO, setting true makes the table of contents take the heading styles again.
            set { if (!value) Code.Text = System.Text.RegularExpressions.Regex.Replace(Code.Text, "\\\\o \"[^\"]*\" ", ""); }
        }

        public void SetTOCLevelStyle(int niveau, string style)
        {
            var t = System.Text.RegularExpressions.Regex.Match(Code.Text, "\\\\t \"([^\"]*)\"");
            Code.Text = t.Success ? Code.Text.Replace(t.Value, "\\t \"" + t.Groups[1].Value + ";" + style + ";" + niveau + "\"") : Code.Text + "\\t \"" + style + ";" + niveau + "\" ";
        }
    }

    public class WParagraphFormat
    {
        private readonly OpenXmlElement E;
        private readonly W.Paragraph P;
        internal WParagraphFormat(OpenXmlElement e, W.Paragraph p = null) { E = e; P = p; }

        public HorizontalAlignment HorizontalAlignment
        {
            get { var j = E.GetFirstChild<W.Justification>()?.Val?.Value; return j == W.JustificationValues.Center ? HorizontalAlignment.Center : j == W.JustificationValues.Right ? HorizontalAlignment.Right : j == W.JustificationValues.Both ? HorizontalAlignment.Justify : HorizontalAlignment.Left; }
            set { WordDocument.Remplacer(E, new W.Justification { Val = value == HorizontalAlignment.Center ? W.JustificationValues.Center : value == HorizontalAlignment.Right ? W.JustificationValues.Right : value == HorizontalAlignment.Justify ? W.JustificationValues.Both : W.JustificationValues.Left }); }
        }

        /// <summary>
        /// Saved as a page break at the end of the paragraph.
        /// </summary>
        public bool PageBreakAfter
        {
            get { return P != null && P.Elements<W.Run>().Any(r => r.Elements<W.Break>().Any(b => b.Type?.Value == W.BreakValues.Page)); }
            // False is ignored: a page break already in the paragraph stays, and the getter keeps
            // returning true. In DocIO the property reads back as it was last set.
            set { if (value && !PageBreakAfter) P.AppendChild(new W.Run(new W.Break { Type = W.BreakValues.Page })); }
        }

        public Borders Borders { get { return new Borders(WordDocument.Enfant<W.ParagraphBorders>(E)); } }
    }

    public class Borders
    {
        private readonly OpenXmlElement E;
        internal Borders(OpenXmlElement e) { E = e; }

        public Border Bottom { get { return new Border(WordDocument.Enfant<W.BottomBorder>(E)); } }

        private IEnumerable<Border> Tous()
        {
            yield return new Border(WordDocument.Enfant<W.TopBorder>(E));
            yield return new Border(WordDocument.Enfant<W.LeftBorder>(E));
            yield return Bottom;
            yield return new Border(WordDocument.Enfant<W.RightBorder>(E));
            yield return new Border(WordDocument.Enfant<W.InsideHorizontalBorder>(E));
            yield return new Border(WordDocument.Enfant<W.InsideVerticalBorder>(E));
        }

        public BorderStyle BorderType
        {
            get { return Bottom.BorderType; }
            set { foreach (var b in Tous()) b.BorderType = value; }
        }

        public Color Color
        {
            get { return Bottom.Color; }
            set { foreach (var b in Tous()) b.Color = value; }
        }
    }

    public class Border
    {
        private readonly W.BorderType B;
        internal Border(W.BorderType b) { B = b; if (B.Val == null) { B.Val = W.BorderValues.Single; B.Size = 4; } }

        public BorderStyle BorderType
        {
            get { return B.Val.Value == W.BorderValues.None ? BorderStyle.None : BorderStyle.Single; }
            set { B.Val = value == BorderStyle.None ? W.BorderValues.None : W.BorderValues.Single; }
        }

        public Color Color
        {
            get { return B.Color == null ? Color.Black : ColorTranslator.FromHtml("#" + B.Color.Value); }
            set { B.Color = WordDocument.Hex(value); }
        }

        public float LineWidth
        {
            get { return (B.Size?.Value ?? 4) / 8f; }
            set { B.Size = (uint)(value * 8); }
        }
    }

    public interface IWTextRange
    {
        string Text { get; set; }
        WCharacterFormat CharacterFormat { get; }
    }

    public class WTextRange : Entity, IWTextRange
    {
        internal W.Run R;
        internal WTextRange(W.Run r) { R = r; }

        public string Text
        {
            get { return string.Concat(R.ChildElements.Select(e => e is W.Text ? e.InnerText : e is W.Break ? "\n" : "")); }
            set { R.RemoveAllChildren<W.Text>(); R.RemoveAllChildren<W.Break>(); WordDocument.AjouterTexte(R, value); }
        }

        public WCharacterFormat CharacterFormat { get { return new WCharacterFormat(R.RunProperties ?? (R.RunProperties = new W.RunProperties())); } }
    }

    /// <summary>
    /// Character format over a run's, a style's or a conditional format's run properties.
    /// </summary>
    public class WCharacterFormat
    {
        private readonly OpenXmlElement E;
        internal WCharacterFormat(OpenXmlElement e) { E = e; }

        public string FontName
        {
            get { return E.GetFirstChild<W.RunFonts>()?.Ascii?.Value; }
            set { WordDocument.Remplacer(E, new W.RunFonts { Ascii = value, HighAnsi = value, ComplexScript = value }); }
        }

        public float FontSize
        {
            get { var t = E.GetFirstChild<W.FontSize>(); return t == null ? 0 : float.Parse(t.Val.Value) / 2; }
            set { WordDocument.Remplacer(E, new W.FontSize { Val = ((int)(value * 2)).ToString() }); }
        }

        public bool Bold
        {
            get { var b = E.GetFirstChild<W.Bold>(); return b != null && (b.Val == null || b.Val.Value); }
            set { WordDocument.Remplacer(E, new W.Bold { Val = value }); }
        }

        public Color TextColor
        {
            get { var c = E.GetFirstChild<W.Color>(); return c == null ? Color.Black : ColorTranslator.FromHtml("#" + c.Val.Value); }
            set { WordDocument.Remplacer(E, new W.Color { Val = WordDocument.Hex(value) }); }
        }
    }

    public interface IWPicture
    {
        HorizontalOrigin HorizontalOrigin { get; set; }
        VerticalOrigin VerticalOrigin { get; set; }
        TextWrappingStyle TextWrappingStyle { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        ShapeHorizontalAlignment HorizontalAlignment { get; set; }
        float VerticalPosition { get; set; }
    }

    /// <summary>
    /// An inline picture: its size is saved; the position settings are kept on the object only.
    /// </summary>
    public class WPicture : Entity, IWPicture
    {
        internal W.Run R;
        internal WPicture(W.Run r) { R = r; }

        public HorizontalOrigin HorizontalOrigin { get; set; }
        public VerticalOrigin VerticalOrigin { get; set; }
        public TextWrappingStyle TextWrappingStyle { get; set; }
        public ShapeHorizontalAlignment HorizontalAlignment { get; set; }
        public float VerticalPosition { get; set; }

        private IEnumerable<OpenXmlElement> Etendues { get { return R.Descendants().Where(e => e.LocalName == "extent" || e.LocalName == "ext"); } }

        public float Width
        {
            get { return long.Parse(Etendues.First().GetAttribute("cx", "").Value) / 12700f; }
            set { foreach (var e in Etendues) e.SetAttribute(new OpenXmlAttribute("cx", "", ((long)(value * 12700)).ToString())); }
        }

        public float Height
        {
            get { return long.Parse(Etendues.First().GetAttribute("cy", "").Value) / 12700f; }
            set { foreach (var e in Etendues) e.SetAttribute(new OpenXmlAttribute("cy", "", ((long)(value * 12700)).ToString())); }
        }

        internal string IdImage { get { return R.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().FirstOrDefault()?.Embed?.Value; } }
    }

    public interface IWTable
    {
        void ResetCells(int lignes, int colonnes);
        WTableCell this[int ligne, int colonne] { get; }
        List<WTableRow> Rows { get; }
        WTableFormat TableFormat { get; }
        void ApplyStyle(string nom);
    }

    public class WTable : Entity, IWTable
    {
        internal WordDocument Document;
        internal W.Table T;
        internal WTable(WordDocument document, W.Table t) { Document = document; T = t; }

        public void ResetCells(int lignes, int colonnes)
        {
            T.RemoveAllChildren<W.TableRow>();
            var grille = T.GetFirstChild<W.TableGrid>();
            grille.RemoveAllChildren();
            for (int c = 0; c < colonnes; c++)
                grille.Append(new W.GridColumn { Width = "1600" });
            for (int l = 0; l < lignes; l++)
                T.Append(new W.TableRow(Enumerable.Range(0, colonnes).Select(c => new W.TableCell(new W.TableCellProperties()))));
        }

        public WTableCell this[int ligne, int colonne] { get { return Rows[ligne].Cells[colonne]; } }
        public List<WTableRow> Rows { get { return T.Elements<W.TableRow>().Select(r => new WTableRow(Document, r)).ToList(); } }
        public WTableFormat TableFormat { get { return new WTableFormat(T.GetFirstChild<W.TableProperties>()); } }

        public void ApplyStyle(string nom)
        {
            T.GetFirstChild<W.TableProperties>().TableStyle = new W.TableStyle { Val = Document.IdStyle(nom) };
        }
    }

    public class WTableFormat
    {
        private readonly W.TableProperties P;
        internal WTableFormat(W.TableProperties p) { P = p; }
        public Borders Borders { get { return new Borders(P.TableBorders ?? (P.TableBorders = new W.TableBorders())); } }
    }

    public class WTableRow
    {
        private readonly WordDocument Document;
        private readonly W.TableRow R;
        internal WTableRow(WordDocument document, W.TableRow r) { Document = document; R = r; }
        public List<WTableCell> Cells { get { return R.Elements<W.TableCell>().Select(c => new WTableCell(Document, c)).ToList(); } }
    }

    public class WTableCell : Entity
    {
        private readonly WordDocument Document;
        internal W.TableCell C;
        internal WTableCell(WordDocument document, W.TableCell c) { Document = document; C = c; }

        private W.TableCellProperties Proprietes { get { return C.TableCellProperties ?? (C.TableCellProperties = new W.TableCellProperties()); } }

        public IWParagraph AddParagraph()
        {
            return new WParagraph(Document, C.AppendChild(new W.Paragraph()));
        }

        public float Width
        {
            get { var w = Proprietes.TableCellWidth; return w == null ? 0 : float.Parse(w.Width.Value) / 20; }
            set { Proprietes.TableCellWidth = new W.TableCellWidth { Width = ((int)(value * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa }; }
        }

        public CellFormat CellFormat { get { return new CellFormat(Proprietes); } }
    }

    public class CellFormat
    {
        private readonly W.TableCellProperties P;
        internal CellFormat(W.TableCellProperties p) { P = p; }

        public VerticalAlignment VerticalAlignment
        {
            get { var v = P.TableCellVerticalAlignment?.Val?.Value; return v == W.TableVerticalAlignmentValues.Center ? VerticalAlignment.Middle : v == W.TableVerticalAlignmentValues.Bottom ? VerticalAlignment.Bottom : VerticalAlignment.Top; }
            set { P.TableCellVerticalAlignment = new W.TableCellVerticalAlignment { Val = value == VerticalAlignment.Middle ? W.TableVerticalAlignmentValues.Center : value == VerticalAlignment.Bottom ? W.TableVerticalAlignmentValues.Bottom : W.TableVerticalAlignmentValues.Top }; }
        }

        public Borders Borders { get { return new Borders(P.TableCellBorders ?? (P.TableCellBorders = new W.TableCellBorders())); } }

        public CellMerge HorizontalMerge
        {
            get { var m = P.HorizontalMerge; return m == null ? CellMerge.None : m.Val?.Value == W.MergedCellValues.Restart ? CellMerge.Start : CellMerge.Continue; }
            set { P.HorizontalMerge = value == CellMerge.None ? null : new W.HorizontalMerge { Val = value == CellMerge.Start ? W.MergedCellValues.Restart : W.MergedCellValues.Continue }; }
        }
    }

    public interface IWParagraphStyle
    {
        WCharacterFormat CharacterFormat { get; }
        WParagraphFormat ParagraphFormat { get; }
    }

    public class WParagraphStyle : IWParagraphStyle
    {
        private readonly W.Style S;
        internal WParagraphStyle(W.Style s) { S = s; }
        public WCharacterFormat CharacterFormat { get { return new WCharacterFormat(WordDocument.Enfant<W.StyleRunProperties>(S)); } }
        public WParagraphFormat ParagraphFormat { get { return new WParagraphFormat(WordDocument.Enfant<W.StyleParagraphProperties>(S)); } }
    }

    public class WTableStyle
    {
        private readonly W.Style S;
        internal WTableStyle(W.Style s) { S = s; }
        public TableStyleProperties TableProperties { get { return new TableStyleProperties(WordDocument.Enfant<W.StyleTableProperties>(S)); } }
        public ConditionalFormattingStyleCollection ConditionalFormattingStyles { get { return new ConditionalFormattingStyleCollection(S); } }
    }

    public class TableStyleProperties
    {
        private readonly W.StyleTableProperties P;
        internal TableStyleProperties(W.StyleTableProperties p) { P = p; }

        public int RowStripe
        {
            get { return P.TableStyleRowBandSize?.Val?.Value ?? 0; }
            set { P.TableStyleRowBandSize = new W.TableStyleRowBandSize { Val = value }; }
        }

        public int ColumnStripe
        {
            get { return P.TableStyleColumnBandSize?.Val?.Value ?? 0; }
            set { P.TableStyleColumnBandSize = new W.TableStyleColumnBandSize { Val = value }; }
        }

        public Paddings Paddings { get { return new Paddings(P.TableCellMarginDefault ?? (P.TableCellMarginDefault = new W.TableCellMarginDefault())); } }
    }

    /// <summary>
    /// Default cell margins of a table style, in points.
    /// </summary>
    public class Paddings
    {
        private readonly W.TableCellMarginDefault M;
        internal Paddings(W.TableCellMarginDefault m) { M = m; }
        /// <summary>
        /// The four margins can only be written here. DocIO's Paddings can also be read back.
        /// </summary>
        public float Top { set { M.TopMargin = new W.TopMargin { Width = ((int)(value * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa }; } }
        public float Bottom { set { M.BottomMargin = new W.BottomMargin { Width = ((int)(value * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa }; } }
        public float Left { set { M.TableCellLeftMargin = new W.TableCellLeftMargin { Width = (short)(value * 20), Type = W.TableWidthValues.Dxa }; } }
        public float Right { set { M.TableCellRightMargin = new W.TableCellRightMargin { Width = (short)(value * 20), Type = W.TableWidthValues.Dxa }; } }
    }

    public class ConditionalFormattingStyleCollection
    {
        private readonly W.Style S;
        internal ConditionalFormattingStyleCollection(W.Style s) { S = s; }

        public ConditionalFormattingStyle Add(ConditionalFormattingType type)
        {
            var valeur = type == ConditionalFormattingType.FirstRow ? W.TableStyleOverrideValues.FirstRow : type == ConditionalFormattingType.OddColumnBanding ? W.TableStyleOverrideValues.Band1Vertical : W.TableStyleOverrideValues.Band1Horizontal;
            var p = S.Elements<W.TableStyleProperties>().FirstOrDefault(x => x.Type.Value == valeur);
            if (p == null)
            {
                p = new W.TableStyleProperties { Type = valeur };
                S.AddChild(p);
            }
            return new ConditionalFormattingStyle(p);
        }
    }

    public class ConditionalFormattingStyle
    {
        private readonly W.TableStyleProperties P;
        internal ConditionalFormattingStyle(W.TableStyleProperties p) { P = p; }
        public WCharacterFormat CharacterFormat { get { return new WCharacterFormat(WordDocument.Enfant<W.RunPropertiesBaseStyle>(P)); } }
        public CellProperties CellProperties { get { return new CellProperties(WordDocument.Enfant<W.TableStyleConditionalFormattingTableCellProperties>(P)); } }
    }

    public class CellProperties
    {
        private readonly OpenXmlElement P;
        internal CellProperties(OpenXmlElement p) { P = p; }

        public Color BackColor
        {
            get { var s = P.GetFirstChild<W.Shading>(); return s == null ? Color.Empty : ColorTranslator.FromHtml("#" + s.Fill.Value); }
            set { WordDocument.Remplacer(P, new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = WordDocument.Hex(value) }); }
        }
    }

    /// <summary>
    /// A chart of the document, read and written in its chart part.
    /// </summary>
    public class WChart : Entity
    {
        private static readonly XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
        private readonly ChartPart Part;
        private object[][] Donnees;

        internal WChart(WordDocument document, string id)
        {
            Part = (ChartPart)document.Paquet.MainDocumentPart.GetPartById(id);
        }

        private XDocument Lire()
        {
            using (var s = Part.GetStream())
                return XDocument.Load(s);
        }

        private void Ecrire(XDocument x)
        {
            using (var s = Part.GetStream(FileMode.Create))
                x.Save(s);
        }

        private static string Colonne(int i)
        {
            return i < 26 ? ((char)('A' + i)).ToString() : Colonne(i / 26 - 1) + (char)('A' + i % 26);
        }

        /// <summary>
        /// Replaces the series: one per column after the first, named by row 0, over the
        /// categories of column 0; the chart type of the template's first series stays.
        /// </summary>
        public void SetChartData(object[][] donnees)
        {
            // Only the chart's XML is rewritten, and the data is held on this object for Refresh.
            // DocIO also writes the values into the worksheet that backs the chart.
            Donnees = donnees.Where(l => l != null).ToArray();
            var x = Lire();
            var groupes = x.Descendants(c + "plotArea").Elements().Where(e => e.Elements(c + "ser").Any()).ToList();
            var modele = groupes[0].Elements(c + "ser").First();
            var suivant = modele.ElementsAfterSelf().FirstOrDefault(e => e.Name != c + "ser");
            groupes.ForEach(g => g.Elements(c + "ser").Remove());
            groupes.Skip(1).ToList().ForEach(g => g.Remove());
            int n = Donnees.Length;
            for (int k = 1; k < Donnees[0].Length; k++)
            {
                var serie = new XElement(modele);
                serie.Element(c + "idx").SetAttributeValue("val", k - 1);
                serie.Element(c + "order").SetAttributeValue("val", k - 1);
                serie.Element(c + "tx").ReplaceNodes(new XElement(c + "strRef", new XElement(c + "f", "Feuil1!$" + Colonne(k) + "$1")));
                serie.Element(c + "cat").ReplaceNodes(new XElement(c + "strRef", new XElement(c + "f", "Feuil1!$A$2:$A$" + n)));
                serie.Element(c + "val").ReplaceNodes(new XElement(c + "numRef", new XElement(c + "f", "Feuil1!$" + Colonne(k) + "$2:$" + Colonne(k) + "$" + n)));
                // Each series gets its own colour, so that a reader without the template's theme
                // still draws it.
                XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
                var remplissage = new XElement(a + "solidFill", new XElement(a + "srgbClr", new XAttribute("val", WordDocument.Hex(Syncfusion.Graphique.Couleurs[(k - 1) % Syncfusion.Graphique.Couleurs.Length]))));
                serie.Elements(c + "spPr").Remove();
                serie.Element(c + "tx").AddAfterSelf(new XElement(c + "spPr", groupes[0].Name.LocalName.StartsWith("bar") ? remplissage : new XElement(a + "ln", new XAttribute("w", 22225), remplissage)));
                if (suivant != null)
                    suivant.AddBeforeSelf(serie);
                else
                    groupes[0].Add(serie);
            }
            Ecrire(x);
        }

        /// <summary>
        /// Writes the cached names, categories and values of the series from the data given.
        /// </summary>
        public void Refresh()
        {
            // The cached points come only from the data given to SetChartData on this same object.
            // DocIO's Refresh rebuilds the chart from its own worksheet data, without an earlier
            // SetChartData call.
            var x = Lire();
            int n = Donnees.Length;
            var series = x.Descendants(c + "ser").ToList();
            for (int k = 1; k <= series.Count; k++)
            {
                var s = series[k - 1];
                s.Element(c + "tx").Element(c + "strRef").Add(Cache("strCache", new[] { Donnees[0][k] }, null));
                s.Element(c + "cat").Element(c + "strRef").Add(Cache("strCache", Donnees.Skip(1).Select(l => l[0]), null));
                s.Element(c + "val").Element(c + "numRef").Add(Cache("numCache", Donnees.Skip(1).Select(l => k < l.Length ? l[k] : null), "General"));
            }
            Ecrire(x);
        }

        private static XElement Cache(string nom, IEnumerable<object> valeurs, string format)
        {
            var cache = new XElement(c + nom);
            if (format != null)
                cache.Add(new XElement(c + "formatCode", format));
            var liste = valeurs.ToList();
            cache.Add(new XElement(c + "ptCount", new XAttribute("val", liste.Count)));
            for (int i = 0; i < liste.Count; i++)
            {
                double d = 0;
                string v = Convert.ToString(liste[i]);
                if (format == null ? v != null : Syncfusion.Graphique.Nombre(v, out d))
                    cache.Add(new XElement(c + "pt", new XAttribute("idx", i), new XElement(c + "v", format == null ? v : d.ToString(System.Globalization.CultureInfo.InvariantCulture))));
            }
            return cache;
        }

        /// <summary>
        /// The table that the cached values hold: row 0 the series names, column 0 the categories.
        /// </summary>
        internal object[][] Tableau(out bool barres)
        {
            var x = Lire();
            barres = Syncfusion.Graphique.Barres(x);
            var series = x.Descendants(c + "ser").ToList();
            Func<XElement, string, Dictionary<int, string>> points = (e, nom) => e?.Descendants(c + nom).FirstOrDefault()?.Elements(c + "pt").ToDictionary(p => (int)p.Attribute("idx"), p => p.Element(c + "v").Value) ?? new Dictionary<int, string>();
            var categories = points(series.FirstOrDefault()?.Element(c + "cat"), "strCache");
            int n = categories.Count == 0 ? 0 : categories.Keys.Max() + 1;
            var table = new object[n + 1][];
            table[0] = new object[] { "" }.Concat(series.Select(s => points(s.Element(c + "tx"), "strCache").Values.FirstOrDefault())).ToArray();
            var valeurs = series.Select(s => points(s.Element(c + "val"), "numCache")).ToList();
            for (int i = 0; i < n; i++)
            {
                string v;
                table[i + 1] = new object[] { categories.TryGetValue(i, out v) ? v : "" }.Concat(valeurs.Select(d => d.TryGetValue(i, out v) ? v : null)).ToArray();
            }
            return table;
        }
    }
}

namespace Syncfusion.Licensing
{
    /// <summary>
    /// No licence key is valid here: every key is refused, and the documents say so.
    /// </summary>
    public static class SyncfusionLicenseProvider
    {
        internal const string MessageSansLicence = "Document généré sans licence Syncfusion valide.";

        internal static bool Enregistree { get { return false; } }

        /// <summary>
        /// The key is dropped and Enregistree stays false, so every saved document carries the
        /// licence message. In Syncfusion, registering a valid key before the documents are made
        /// removes that message.
        /// </summary>
        public static void RegisterLicense(string cle)
        {
        }
    }
}
