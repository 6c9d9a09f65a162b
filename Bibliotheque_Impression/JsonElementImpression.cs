/*
 * Builds Word content with Syncfusion DocIO for one printable element and appends it to a shared
 * WordDocument. GeneratePage is the entry point. According to the TypeRemplissage flags, it
 * mail-merges a template file, imports sections from the graph and code hooks, and imports the
 * template again for a cover page. The merge values come from the Data objects: their public
 * properties are read by reflection and turned into strings by GetStringValue according to their
 * format attribute. GeneratePageTableauCode turns lists of SYVITECRow into styled tables and cuts
 * wide data into several printed tables that each repeat the label column.
 */
using Newtonsoft.Json;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Bibliotheque_Impression.Pages;
using System.ComponentModel;
using Syncfusion.Licensing;

namespace Bibliotheque_Impression
{
    /// <summary>
    /// Base of the printable elements. The virtual Initialise* and GeneratePage* members return
    /// empty or null defaults for subclasses to replace. GeneratePage reads the paragraph,
    /// NomTemplate, TypeRemplissage and TemplatePath fields, so they need their values before it
    /// runs.
    /// </summary>
    [Serializable]
    public abstract class JsonElementImpression
    {
        /// <summary>
        /// When true, GeneratePage passes the target document to GeneratePageTemplateWithSource and
        /// GeneratePageCodeWithSource, which write into it. Otherwise it imports the sections
        /// returned by GeneratePageTemplate and GeneratePageCode.
        /// </summary>
        [NonSerialized]
        protected bool paragraph = false;

        /// <summary>
        /// Template file name. It is concatenated to TemplatePath with no separator added, so
        /// TemplatePath has to end with one unless it is empty.
        /// </summary>
        [NonSerialized]
        protected string NomTemplate;

        /// <summary>
        /// Flag set that selects both the parts GeneratePage builds and the kind of mail merge run
        /// on the template.
        /// </summary>
        [NonSerialized]
        protected ETypeRemplissage TypeRemplissage;

        /// <summary>
        /// Prefix put in front of every template file name this class opens.
        /// </summary>
        [NonSerialized]
        public string TemplatePath = "";

        #region DataJsonproperty

        /// <summary>
        /// Merged by the Publipostage and PageDeGarde fills through InitialiseData. Unlike Data10
        /// it has no null check, so a null Data makes GetKeyValuePairs throw when it calls GetType.
        /// </summary>
        public virtual DataImpression Data { get; set; }
        public virtual DataImpression Data2 { get; set; }
        /// <summary>
        /// Merged only in the PublipostageMultiTable fill, after the table groups. When it is null,
        /// the plain merge runs with no field names.
        /// </summary>
        public virtual DataImpression Data10 { get; set; }

        /// <summary>
        /// Only Paragraphe changes anything in GeneratePage; any other value leaves the break
        /// before the last section as it was.
        /// </summary>
        public ETypePage TypePage { get; set; }

        #endregion

        #region DataSource

        /// <summary>
        /// Hook for the PublipostageDataSet fill. An override adds the tables to dataSet and the
        /// relations to liens, which ExecuteNestedGroup then uses; the default leaves both empty.
        /// </summary>
        internal virtual void InitialiseDataSet(MailMergeDataSet dataSet, List<DictionaryEntry> liens)
        {
        }

        internal virtual MailMergeDataTable InitialiseDataTable()
        {
            // Default group for the PublipostageTable fill: a table named "TableName" with no
            // rows, so the group merge has nothing to repeat.
            return new MailMergeDataTable("TableName", new List<string>());
        }

        internal virtual List<MailMergeDataTable> InitialiseDataTables()
        {
            // Default for the PublipostageMultiTable fill: one empty placeholder table. Each table
            // in the returned list is merged as its own group.
            var dataTables = new List<MailMergeDataTable>();
            dataTables.Add(new MailMergeDataTable("TableName", new List<string>()));
            return dataTables;
        }

        /// <summary>
        /// Field name/value pairs for the Publipostage and PageDeGarde fills, one pair per public
        /// property of Data.
        /// </summary>
        internal virtual List<KeyValuePair<string, string>> InitialiseData()
        {
            return GetKeyValuePairs(this.Data);
        }

        internal virtual List<KeyValuePair<string, string>> InitialiseData10()
        {
            if (Data10 != null)
            {
                return GetKeyValuePairs(this.Data10);
            }
            else
            {
                return new List<KeyValuePair<string, string>>();
            }
        }
        #endregion DataSource

        #region Création Pages

        internal virtual List<WSection> GeneratePageGraphe()
        {
            // Null by default. GeneratePage enumerates the result whenever the Graphe flag is set,
            // so an element using that flag needs an override that returns a list.
            return null;
        }

        internal virtual List<WSection> GeneratePageCode()
        {

            // Empty by default, so the Code flag without an override adds no section.
            return new List<WSection>();
        }

        internal virtual List<WSection> GeneratePageCodeWithSource(WordDocument docSource = null)
        {

            // GeneratePage ignores the return value in paragraph mode, so an override has to
            // insert its content into docSource itself.
            return null;
        }

        /// <summary>
        /// Turns each wide table into a series of growing tables and prints them one per period.
        /// For a table whose first row has NbColonnes = 3, it produces two tables: one with columns
        /// 0 to 1 and one with columns 0 to 2. Each table gets one title from Descriptifs in order,
        /// so Descriptifs needs at least as many entries as tables produced.
        /// </summary>
        internal virtual List<WSection> GeneratePageTableauComplet(List<List<SYVITECRow>> DataSource, List<PeriodeData> Descriptifs, int largeur = 840, string Titre = "", string Titre2BeforeTable = "", string Titre2AfterTable = "", string textBeforeTable = "", string textAfterTable = "")
        {

            List<List<SYVITECRow>> TablesCumulees = new List<List<SYVITECRow>>();
            List<DescriptionPeriode> TableTitres = new List<DescriptionPeriode>();
            foreach (List<SYVITECRow> l in DataSource)
            {
                // Tables with no rows, or whose first row has no columns, are dropped and get no
                // title.
                if (l.Count > 0 && l[0].NbColonnes > 0)
                {
                    // i is the last column kept in the new table. It runs from 1 to NbColonnes -
                    // 1, giving NbColonnes - 1 tables.
                    for (var i = 1; i < l[0].NbColonnes; i++)
                    {
                        var lnew = new List<SYVITECRow>();
                        foreach(var item in l)
                        {
                            var itemNew = new SYVITECRow();
                            for(var j = 0; j <= i; j++)
                            {
                                // Column j is copied only when j does not exceed the source row's
                                // own NbColonnes, so a shorter row leaves the later cells
                                // unassigned. Only the IsEntete, IsResult and IsTitre flags are
                                // carried over.
                                if(!(item.NbColonnes < j))
                                {
                                    itemNew[j] = item[j];
                                    itemNew.IsEntete = item.IsEntete;
                                    itemNew.IsResult = item.IsResult;
                                    itemNew.IsTitre = item.IsTitre;
                                }                                
                            }
                            lnew.Add(itemNew);
                        }
                        TablesCumulees.Add(lnew);
                    }

                }
            }
            // TableTitres was just created empty, so this branch always runs and the titles always
            // come from Descriptifs.
            if(TableTitres.Count == 0)
            {
                for (int line = 0; line < TablesCumulees.Count; line++)
                {
                    // Titles are numbered from 1. The description is split on Environment.NewLine
                    // with blank entries dropped, giving one paragraph per sentence, and the start
                    // date is shown as month/year.
                    TableTitres.Add(new DescriptionPeriode() { TitreNumPeriode = "Période " + (line + 1) , PhrasesDescription = Descriptifs[line].Description.Split(new string[] { Environment.NewLine },StringSplitOptions.RemoveEmptyEntries).ToList() , TitrePeriode = Descriptifs[line].Titre , DatePeriode = Descriptifs[line].DebutPeriode.ToString("MM/yyyy") });
                }
            }
            // Gives four value columns per printed table in portrait and eight in landscape, with
            // a page break after each table except the last.
            return GeneratePageTableauCode(TablesCumulees, TableTitres, largeur , Titre , Titre2BeforeTable , Titre2AfterTable , textBeforeTable , textAfterTable , ColMax: 4, SautDePageEntre: true);

        }

        /// <summary>
        /// Writes the optional headings and texts, then each non-empty table of DataSource, and
        /// returns the finished sections. A table with fewer than nbLigneMax rows goes on a
        /// landscape page with ColMax * 2 value columns per printed table; otherwise it goes on a
        /// portrait page with ColMax. Column 0 holds the row labels and is repeated in every
        /// printed table. tailleCol and HorizontalAlignement are indexed by the table's position in
        /// DataSource, while TableTitres and LstSautDePageEntre are indexed by its rank among
        /// non-empty tables.
        /// </summary>
        internal virtual List<WSection> GeneratePageTableauCode(List<List<SYVITECRow>> DataSource, List<DescriptionPeriode> TableTitres = null, int largeur = 840,string Titre = "",string Titre2BeforeTable = "",string Titre2AfterTable = "",string textBeforeTable = "", string textAfterTable = "",int ColMax = 4, List<List<int>> tailleCol = null, int nbLigneMax = 15, bool SautDePageEntre = false, bool ForcePortrait = false, List<List<HorizontalAlignment>> HorizontalAlignement = null, List<bool> LstSautDePageEntre = null, string NomTemplate = "SYVITECPage0-entete.docx",WordDocument docSource = null)
        {
            List<WSection> lstsection = new List<WSection>();
            WordDocument wordDocument = new WordDocument();
            // This document supplies the "SYVITECTable", "SYVITECTitre" and "SYVITECTitre2" styles
            // when no docSource is given. The template must define them for ApplyStyle to find
            // them.
            wordDocument.Open(TemplatePath + NomTemplate);
            IWSection section1 = wordDocument.AddSection();
            section1.HeadersFooters.Footer.LinkToPrevious = true;
            bool HasData = false;
            // With a docSource, writing continues in its last section, and the table and
            // second-level title styles are created in that document. Sections added for later
            // table chunks still come from the template document.
            if (docSource != null)
            {
                section1 = docSource.LastSection;
                #region Style
                // With RowStripe and ColumnStripe set to 1, each row and column alternates. The
                // first row becomes bold white on blue, and odd rows are shaded light blue.
                WTableStyle style = docSource.AddTableStyle("SYVITECTable");
                style.TableProperties.RowStripe = 1;
                style.TableProperties.ColumnStripe = 1;

                style.TableProperties.Paddings.Top = 0f;
                style.TableProperties.Paddings.Bottom = 0f;
                style.TableProperties.Paddings.Left = 5.4f;
                style.TableProperties.Paddings.Right = 5.4f;
                //Accessing first row conditional formatting.
                var firstRow = style.ConditionalFormattingStyles.Add(ConditionalFormattingType.FirstRow);
                firstRow.CharacterFormat.Bold = true;
                firstRow.CharacterFormat.TextColor = Color.FromArgb(255, 255, 255, 255);
                firstRow.CellProperties.BackColor = Color.FromArgb(68, 114, 196);

                //Accessing OddColumn conditional formatting.
                var oddColumn = style.ConditionalFormattingStyles.Add(ConditionalFormattingType.OddColumnBanding);
                oddColumn.CellProperties.BackColor = Color.White;

                var oddRow = style.ConditionalFormattingStyles.Add(ConditionalFormattingType.OddRowBanding);
                oddRow.CellProperties.BackColor = Color.FromArgb(180, 198, 231);
                #endregion Style
                #region Title Styles
                IWParagraphStyle Stitre2 = docSource.AddParagraphStyle("SYVITECTitre2");
                Stitre2.CharacterFormat.FontName = "Arial";
                Stitre2.CharacterFormat.FontSize = 12;
                Stitre2.CharacterFormat.Bold = true;
                Stitre2.CharacterFormat.TextColor = Color.FromArgb(0, 176, 240);
                #endregion
            }

            // Each non-empty heading or text sets HasData, which decides at the end whether the
            // last section is returned.
            if (Titre != string.Empty)
            {
                IWParagraph para = section1.AddParagraph();

                IWTextRange text = para.AppendText(Titre);
                para.ApplyStyle("SYVITECTitre");
                HasData = true;
            }
            if (Titre2BeforeTable != string.Empty)
            {
                IWParagraph para = section1.AddParagraph();
                IWTextRange text = para.AppendText(Titre2BeforeTable);
                para.ApplyStyle("SYVITECTitre2");
                HasData = true;
            }
            if (textBeforeTable != string.Empty)
            {
                IWParagraph para = section1.AddParagraph();
                para.AppendText(textBeforeTable);
                HasData = true;
            }
            int indice = 0;
            // NumTable is the index in the full list, so the sizing and alignment lists keep one
            // entry per table, even for empty ones. If the same list instance appears twice,
            // IndexOf gives the first position for both.
            foreach (var tab in DataSource.Where(w => w.Count > 0))
            {
                var NumTable = DataSource.IndexOf(tab);
                // taillecoldeb is the table's first width, 80 by default. It is the fallback width
                // of value columns and the unit used to widen the label column.
                int taillecoldeb = tailleCol == null ? 80 : tailleCol[NumTable][0];
                HorizontalAlignment HorizontalAlign = HorizontalAlignement == null ? HorizontalAlignment.Right : HorizontalAlignement[NumTable][0];
                WordDocument document = new WordDocument();

                WTable table = null;
                int ColumnsNumber = 0;
                // Example with ColMax = 4 and nbLigneMax = 15: a 10-row table is printed landscape
                // with 8 value columns per printed table, and a 20-row table is printed portrait
                // with 4. The orientation is set on the current section, so it also applies to
                // content already in that section.
                if (DataSource[NumTable].Count < nbLigneMax && ForcePortrait == false)
                {
                    section1.PageSetup.Orientation = PageOrientation.Landscape;
                    ColumnsNumber = ColMax * 2;
                }
                else
                {
                    section1.PageSetup.Orientation = PageOrientation.Portrait;
                    ColumnsNumber = ColMax;
                }

                var isPortrait = section1.PageSetup.Orientation == PageOrientation.Portrait;
                if (isPortrait)
                {
                    largeur = (int)(largeur * 0.65);
                }

                // A true entry adds a page-break paragraph before this table's heading; a missing
                // entry adds none.
                if (LstSautDePageEntre != null && LstSautDePageEntre.Count > indice)
                {
                    if (LstSautDePageEntre[indice])
                    {
                        IWParagraph para = section1.AddParagraph();
                        para.ParagraphFormat.PageBreakAfter = true;
                    }
                }

                // columns counts the columns still to print, label included. It shrinks by
                // ColumnsNumber at the end of each chunk and sizes the next printed table.
                int columns = tab[0].NbColonnes;
                if (TableTitres != null)
                {
                    // Tables beyond the end of TableTitres get no heading.
                    if(indice < TableTitres.Count)
                    {
                        IWParagraph para = section1.AddParagraph();
                        IWTextRange text = para.AppendText("\n" + TableTitres[indice].TitreNumPeriode + " : " + TableTitres[indice].TitrePeriode + " " + TableTitres[indice].DatePeriode);
                        para.ApplyStyle("SYVITECTitre2");
                        var subPara = para;
                        foreach (string st in TableTitres[indice].PhrasesDescription)
                        {
                            subPara = section1.AddParagraph();
                            subPara.AppendText(st);
                        }
                        HasData = true;
                    }                    
                }
                // Step i writes source column i + 1 into cell colnumber + 1, and a new printed
                // table starts whenever i is a multiple of ColumnsNumber. Example with NbColonnes
                // = 10 and ColumnsNumber = 4: the printed tables hold source columns 0,1-4, then
                // 0,5-8, then 0,9, and are sized 5, 5 and 2 columns.
                for (int i = 0; i < tab[0].NbColonnes; i++)
                {
                    int colnumber = i % ColumnsNumber;
                    if (i % ColumnsNumber == 0)
                    {
                        // A chunk that starts on the last column has no value left to print, so no
                        // table is opened for it.
                        if (i < tab[0].NbColonnes - 1)
                        {
                            // Every chunk after the first closes the current section into the
                            // result and continues on a new section with the same orientation.
                            if (i != 0)
                            {
                                lstsection.Add((WSection)section1);
                                section1 = wordDocument.AddSection();
                                section1.PageSetup.Orientation = isPortrait ? PageOrientation.Portrait : PageOrientation.Landscape;
                            }


                            section1.AddParagraph();
                            table = section1.AddTable() as WTable;

                            #region table Design
                            table.TableFormat.Borders.BorderType = BorderStyle.Single;
                            table.TableFormat.Borders.Color = Color.FromArgb(45, 107, 196);
                            table.ApplyStyle("SYVITECTable");
                            #endregion
                            // One extra column is reserved for labels when more values remain than
                            // fit. Otherwise columns already counts the label plus the remaining
                            // values.
                            table.ResetCells(tab.Count, columns > ColumnsNumber ? ColumnsNumber + 1 : columns);

                            // Every row writes its label from column 0; a null cell prints as
                            // empty text.
                            for (int j = 0; j < tab.Count; j++)
                            {
                                var para = ((WTableCell)table[j, 0]).AddParagraph();
                                var text = para.AppendText(tab[j][0] ?? "");
                                var cell = table.Rows[j].Cells[0];

                                cell.CellFormat.VerticalAlignment = VerticalAlignment.Middle;
                                cell.CellFormat.Borders.BorderType = BorderStyle.Single;
                                cell.CellFormat.Borders.Color = Color.FromArgb(45, 107, 196);

                                text.CharacterFormat.FontName = "Arial";
                                text.CharacterFormat.FontSize = 10;
                                // The label width is tailleCol entry i (the chunk's start index)
                                // when that list is long enough. Otherwise it is 140 (portrait) or
                                // 20 (landscape), plus widening for unused value slots. For
                                // example, portrait with 4 slots, columns = 3 and taillecoldeb =
                                // 80 gives 140 + 80 × 1 + 80 = 300.
                                if (tailleCol != null && tailleCol[NumTable].Count >= i + 1)
                                {
                                    cell.Width = tailleCol[NumTable][i];
                                }
                                else
                                {
                                    var widthadd = columns <= ColumnsNumber ? taillecoldeb * (ColumnsNumber - columns) + taillecoldeb : 0;
                                    var width = isPortrait ? 140 : 20;
                                    cell.Width = width + widthadd;
                                }

                                if (HorizontalAlignement != null && HorizontalAlignement[NumTable].Count >= i + 1)
                                {
                                    para.ParagraphFormat.HorizontalAlignment = HorizontalAlignement[NumTable][i];
                                }
                                else
                                {
                                    para.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;
                                }


                                // A header row merges from its label cell across the printed row,
                                // and the label is bold. An empty row merges the same way without
                                // bold.
                                if (tab[j].IsEntete)
                                {
                                    IsEnteteDesign(j, colnumber, para, text, table, cell);
                                }
                                if (tab[j].IsEmpty)
                                {
                                    IsEmptyDesign(j, colnumber, para, text, table, cell);
                                }

                            }
                        }
                    }

                    // Skipped on the final i, because source column i + 1 would be past the end.
                    if (i < tab[0].NbColonnes - 1)
                    {
                        for (int j = 0; j < tab.Count; j++)
                        {
                            var para = ((WTableCell)table[j, colnumber + 1]).AddParagraph();
                            var text = para.AppendText(tab[j][i + 1] ?? "");
                            var cell = table.Rows[j].Cells[colnumber + 1];

                            cell.CellFormat.VerticalAlignment = VerticalAlignment.Middle;
                            cell.CellFormat.Borders.BorderType = BorderStyle.Single;
                            cell.CellFormat.Borders.Color = Color.FromArgb(45, 107, 196);

                            text.CharacterFormat.FontName = "Arial";
                            text.CharacterFormat.FontSize = 10;
                            // The value width is tailleCol entry i + 1 when present, otherwise
                            // taillecoldeb.
                            if (tailleCol != null && tailleCol[NumTable].Count > i + 1)
                            {
                                cell.Width = tailleCol[NumTable][i + 1];
                            }
                            else
                            {
                                cell.Width = taillecoldeb;
                            }

                            if (HorizontalAlignement != null && HorizontalAlignement[NumTable].Count >= i + 1)
                            {
                                para.ParagraphFormat.HorizontalAlignment = HorizontalAlignement[NumTable][i];
                            }
                            else
                            {
                                para.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
                            }


                            // Result styling runs before header and empty-row styling, so a row
                            // with several flags gets each of them.
                            if (tab[j].IsResult)
                            {
                                IsResultDesign(j, colnumber + 1, para, text, table, cell);
                            }
                            if (tab[j].IsEntete)
                            {
                                IsEnteteDesign(j, colnumber + 1, para, text, table, cell);
                            }
                            if (tab[j].IsEmpty)
                            {
                                IsEmptyDesign(j, colnumber + 1, para, text, table, cell);
                            }
                        }
                    }


                    // After the last slot of a chunk, the remaining count drops so the next
                    // printed table is sized from what is left.
                    if (i % ColumnsNumber == ColumnsNumber - 1)
                    {
                        columns -= ColumnsNumber;
                    }
                }
                // No break follows the table at the last DataSource index. If trailing entries of
                // DataSource are empty lists, the last printed table still gets a break.
                if (SautDePageEntre == true && section1.Paragraphs.Count >= 1 && DataSource.IndexOf(tab) != DataSource.Count - 1)
                {
                    IWParagraph para = section1.AddParagraph();
                    para.ParagraphFormat.PageBreakAfter = true;
                }
                indice++;
            }
            if (Titre2AfterTable != string.Empty)
            {       
                IWParagraph para = section1.AddParagraph();
                IWTextRange text = para.AppendText("\n" + Titre2AfterTable);
                para.ApplyStyle("SYVITECTitre2");
                HasData = true;
            }
            if (textAfterTable != string.Empty)
            {
                IWParagraph para = section1.AddParagraph();
                para.AppendText(textAfterTable);
                HasData = true;
            }
            // HasData is set only by headings and texts, so the section holding the last table
            // chunk is returned only when at least one of them was written. Sections closed
            // between chunks are always returned.
            if(HasData)
            lstsection.Add((WSection)section1);
            return lstsection;
        }
        #region Data Table
        /// <summary>
        /// The cells of a row marked empty form one horizontal merge: the label cell starts it and
        /// each value cell continues it.
        /// </summary>
        internal virtual void IsEmptyDesign(int ligne, int colonne, IWParagraph paragraphe = null, IWTextRange texte = null, IWTable table = null, WTableCell cellule = null)
        {
            if (colonne == 0)
            {
                table[ligne, colonne].CellFormat.HorizontalMerge = CellMerge.Start;
            }
            else
            {
                table[ligne, colonne].CellFormat.HorizontalMerge = CellMerge.Continue;
            }
        }
        /// <summary>
        /// Header rows merge like empty rows, and only the label text becomes bold.
        /// </summary>
        internal virtual void IsEnteteDesign(int ligne, int colonne, IWParagraph paragraphe = null, IWTextRange texte = null, IWTable table = null, WTableCell cellule = null)
        {
            if (colonne == 0)
            {
                texte.CharacterFormat.Bold = true;
                table[ligne, colonne].CellFormat.HorizontalMerge = CellMerge.Start;
            }
            else
            {
                table[ligne, colonne].CellFormat.HorizontalMerge = CellMerge.Continue;
            }
        }
        /// <summary>
        /// Sets Arial 10 bold whatever the column, since neither branch on colonne does anything;
        /// texte must not be null.
        /// </summary>
        internal virtual void IsTitreDesign(int ligne, int colonne, IWParagraph paragraphe = null, IWTextRange texte = null, IWTable table = null, WTableCell cellule = null)
        {
            if (colonne == 0)
            {
            }
            else
            {
            }
            texte.CharacterFormat.FontName = "Arial";
            texte.CharacterFormat.FontSize = 10;
            texte.CharacterFormat.Bold = true;
        }
        internal virtual void IsResultDesign(int ligne, int colonne, IWParagraph paragraphe = null, IWTextRange texte = null, IWTable table = null, WTableCell cellule = null)
        {
            // Only text containing a digit or an asterisk is colored: "45" turns green, "-12" red,
            // and "n/a" keeps its color. Text that matches cannot be empty, and every result cell
            // becomes bold.
            if (Regex.Match(texte.Text, "[*0-9]").Success)
            {
                if (texte.Text != "" && texte.Text[0] != '-')
                {
                    texte.CharacterFormat.TextColor = Color.Green;
                }
                else
                {
                    texte.CharacterFormat.TextColor = Color.Red;
                }
            }
            texte.CharacterFormat.Bold = true;
        }
        #endregion Data Table
        #endregion

        #region Generation Page

        /// <summary>
        /// Appends this element's parts to source, or to a new document when source is null, and
        /// returns it. The parts go in a fixed order: merged template, graph sections, code
        /// sections, then the cover page. Each call adds to the end, so elements generated into one
        /// document stack in call order.
        /// </summary>
        internal WordDocument GeneratePage(WordDocument source)
        {


            if (source == null)
            {
                source = new WordDocument();
            }
            WSection w = null;
            // The merged template is built for any of the merge flags, and also when
            // TypeRemplissage is exactly none.
            if(TypeRemplissage.HasFlag(ETypeRemplissage.PublipostageTable) 
                || TypeRemplissage.HasFlag(ETypeRemplissage.PublipostageDataSet) 
                || TypeRemplissage.HasFlag(ETypeRemplissage.Publipostage)
                || TypeRemplissage == ETypeRemplissage.none
                || TypeRemplissage.HasFlag(ETypeRemplissage.PublipostageMultiTable))
            {
                // In paragraph mode, the merged template is imported into source directly.
                if(paragraph)
                {
                    GeneratePageTemplateWithSource(source);
                }
                else
                {
                    w = GeneratePageTemplate();
                    // Header and footer link to the previous section, so the page continues the
                    // document's running header and footer.
                    w.HeadersFooters.Footer.LinkToPrevious = true;
                    w.HeadersFooters.Header.LinkToPrevious = true;
                    source.ImportSection(w);
                }
                
            }
            

            if (TypeRemplissage.HasFlag(ETypeRemplissage.Graphe))
            {
                foreach (var item in GeneratePageGraphe())
                {
                    source.ImportSection(item);
                }
            }

            if (TypeRemplissage.HasFlag(ETypeRemplissage.Code))
            {
                if(paragraph)
                {
                    this.GeneratePageCodeWithSource(source);
                }
                else
                {
                    foreach (var item in GeneratePageCode())
                    {
                        source.ImportSection(item);
                    }
                }
                
            }

            // The cover page reuses GeneratePageTemplate. Its switch runs the PageDeGarde merge
            // only when PageDeGarde is the only flag left after Graphe and Code are removed.
            if(TypeRemplissage.HasFlag(ETypeRemplissage.PageDeGarde))
            {
                source.ImportSection(this.GeneratePageTemplate());
            }

            // NoBreak on the section this page left last in source joins the page to the
            // preceding section without a page break.
            if(this.TypePage == ETypePage.Paragraphe)
            {
                source.LastSection.BreakCode = SectionBreakCode.NoBreak;
            }

            return source;
        }


        /// <summary>
        /// Opens the template and merges it by fill type, returning its last section. If the file
        /// does not exist, an empty section is returned unmerged.
        /// </summary>
        internal WSection GeneratePageTemplate()
        {
            WordDocument document = new WordDocument();
            if (File.Exists(this.TemplatePath + this.NomTemplate))
            {
                //Opens the template document


                FileStream fs = new FileStream(this.TemplatePath + this.NomTemplate, FileMode.Open, FileAccess.Read, FileShare.Read);
                document.Open(fs, FormatType.Docx);
                fs.Dispose();
                // Empty paragraphs and empty groups are removed after the merge, and fields with
                // no matching data are cleared instead of being left in the document.
                document.MailMerge.RemoveEmptyParagraphs = true;
                document.MailMerge.ClearFields = true;
                document.MailMerge.RemoveEmptyGroup = true;

                //Performs mail merge

                switch (this.TypeRemplissage & ~(ETypeRemplissage.Graphe | ETypeRemplissage.Code))
                {
                    // Graphe and Code are masked out before the switch, so any other combination
                    // of flags matches no case and the template is kept unmerged.
                    case ETypeRemplissage.PublipostageTable:

                        var DTcode = this.InitialiseDataTable();

                        document.MailMerge.ExecuteGroup(DTcode);

                        break;
                    case ETypeRemplissage.PublipostageDataSet:

                        var DScode = new MailMergeDataSet();
                        var LScode = new List<DictionaryEntry>();
                        this.InitialiseDataSet(DScode, LScode);
                        
                        //Looks almost similar to execution of grouping template.
                        document.MailMerge.ExecuteNestedGroup(DScode, LScode);
                        break;
                    case ETypeRemplissage.Publipostage:
                        var code = this.InitialiseData();

                        // Field names and values are passed as two parallel arrays built from the
                        // same list, so index k of each array belongs together.
                        document.MailMerge.Execute(code.Select(w => w.Key).ToArray(), code.Select(o => o.Value).ToArray());
                        break;
                    case ETypeRemplissage.PageDeGarde:
                        var codePageDeGarde = this.InitialiseData();

                        document.MailMerge.Execute(codePageDeGarde.Select(w => w.Key).ToArray(), codePageDeGarde.Select(o => o.Value).ToArray());
                        break;
                    case ETypeRemplissage.PublipostageMultiTable:
                        var DTMulticode = this.InitialiseDataTables();

                        // Each table is merged as its own group; the Data10 pairs then fill the
                        // plain fields left in the template.
                        foreach(var item in DTMulticode)
                        {
                            document.MailMerge.ExecuteGroup(item);
                        }

                        var dicoInitial10 = this.InitialiseData10();

                        document.MailMerge.Execute(dicoInitial10.Select(w => w.Key).ToArray(), dicoInitial10.Select(o => o.Value).ToArray());
                        break;
                }
            }
            else
            {
                document.AddSection();
            }


            // Only the last section is returned, so a template with several sections contributes
            // just its final one.
            return document.LastSection;
        }

        /// <summary>
        /// Runs the same merge as GeneratePageTemplate, but imports the last section straight into
        /// docSource. Only its footer is set to link to the previous section.
        /// </summary>
        internal void GeneratePageTemplateWithSource(WordDocument docSource)
        {
            WordDocument document = new WordDocument();
            if (File.Exists(this.TemplatePath + this.NomTemplate))
            {
                //Opens the template document
                FileStream fs = new FileStream(this.TemplatePath + this.NomTemplate, FileMode.Open, FileAccess.Read, FileShare.Read);
                document.Open(fs, FormatType.Docx);
                fs.Dispose();
                document.MailMerge.RemoveEmptyParagraphs = true;
                document.MailMerge.ClearFields = true;
                document.MailMerge.RemoveEmptyGroup = true;

                //Performs mail merge

                switch (this.TypeRemplissage & ~(ETypeRemplissage.Graphe | ETypeRemplissage.Code))
                {
                    case ETypeRemplissage.PublipostageTable:

                        var DTcode = this.InitialiseDataTable();

                        document.MailMerge.ExecuteGroup(DTcode);

                        break;
                    case ETypeRemplissage.PublipostageDataSet:

                        var DScode = new MailMergeDataSet();
                        var LScode = new List<DictionaryEntry>();
                        this.InitialiseDataSet(DScode, LScode);

                        //Looks almost similar to execution of grouping template.
                        document.MailMerge.ExecuteNestedGroup(DScode, LScode);
                        break;
                    case ETypeRemplissage.Publipostage:
                        var code = this.InitialiseData();

                        document.MailMerge.Execute(code.Select(w => w.Key).ToArray(), code.Select(o => o.Value).ToArray());
                        break;
                    case ETypeRemplissage.PageDeGarde:
                        var codePageDeGarde = this.InitialiseData();

                        document.MailMerge.Execute(codePageDeGarde.Select(w => w.Key).ToArray(), codePageDeGarde.Select(o => o.Value).ToArray());
                        break;
                    case ETypeRemplissage.PublipostageMultiTable:
                        var DTMulticode = this.InitialiseDataTables();

                        foreach (var item in DTMulticode)
                        {
                            document.MailMerge.ExecuteGroup(item);
                        }

                        var dicoInitial10 = this.InitialiseData10();

                        document.MailMerge.Execute(dicoInitial10.Select(w => w.Key).ToArray(), dicoInitial10.Select(o => o.Value).ToArray());
                        break;
                }
            }
            else
            {
                document.AddSection();
            }
            document.LastSection.HeadersFooters.Footer.LinkToPrevious = true;
            docSource.ImportSection(document.LastSection);
        }

        #endregion

        #region Tools de remplissage de la classe slide générique avec des données et des formats Attribut utilisé indépendament

        /// <summary>
        /// Produces one pair per public property of Src, with the property name as the merge field
        /// name. Src must not be null, and an indexed property would make GetValue throw for lack
        /// of index arguments.
        /// </summary>
        internal virtual List<KeyValuePair<string, string>> GetKeyValuePairs(object Src)
        {
            var result = new List<KeyValuePair<string, string>>() { };

            var PropertyList = Src.GetType().GetProperties().ToList();
            foreach (var item in PropertyList)
            {
                result.Add(this.GetKeyValuePair(item, Src));
            }

            return result;
        }
        internal virtual KeyValuePair<string, string> GetKeyValuePair(PropertyInfo PInfo, object Src)
        {
            return new KeyValuePair<string, string>(PInfo.Name, this.GetStringValue(PInfo, Src));
        }
        /// <summary>
        /// The type name is upper-cased for the format switch, so Double becomes "DOUBLE". A
        /// nullable property's type is named "Nullable`1", so it matches no case and falls back to
        /// plain ToString.
        /// </summary>
        internal virtual string GetStringValue(PropertyInfo PInfo, object Src)
        {
            var Format = FormatAttribute.Format(PInfo);
            var val = PInfo.GetValue(Src);

            return this.GetStringValue(Format, val, PInfo.PropertyType.Name.ToUpper());
        }
        /// <summary>
        /// Formats a single property looked up by name. The name has to match a public property,
        /// otherwise PInfo is null.
        /// </summary>
        internal virtual string GetStringValue(object Source, string PropertyName)
        {
            var PInfo = Source.GetType().GetProperty(PropertyName);
            var Format = FormatAttribute.Format(PInfo);
            var val = PInfo.GetValue(Source);

            return this.GetStringValue(Format, val, PInfo.PropertyType.Name.ToUpper());
        }
        /// <summary>
        /// Returns "" for null. With no format, only DateTime changes, to day/month/year without
        /// the time; other values keep their ToString text.
        /// </summary>
        internal virtual string GetStringValue(EFormatAttribute Format, object val, string TypeStringMaj)
        {
            var result = "";
            if (val != null)
            {
                result = val.ToString();
                if (Format != EFormatAttribute.SANS)
                {
                    // Maps the format to a .NET standard format string: C is currency, N a grouped
                    // number and P a percentage multiplied by 100, each with the stated decimals
                    // and the current culture. For example, 0.125 with Pourcent_1 gives 12.5 with
                    // the culture's percent sign. In the date patterns, "/" becomes the culture's
                    // date separator.
                    string formatst = null;
                    switch (Format)
                    {
                        case EFormatAttribute.Date:
                            formatst = "dd/MM/yyyy";
                            break;
                        case EFormatAttribute.Date_Heure:
                            formatst = "dd/MM/yyyy à HH:mm";
                            break;
                        case EFormatAttribute.Monaitre:
                            formatst = "C0";
                            break;
                        case EFormatAttribute.Monaitre_1:
                            formatst = "C1";
                            break;
                        case EFormatAttribute.Monaitre_2:
                            formatst = "C2";
                            break;
                        case EFormatAttribute.Numeric:
                            formatst = "N0";
                            break;
                        case EFormatAttribute.Numeric_1:
                            formatst = "N1";
                            break;
                        case EFormatAttribute.Numeric_2:
                            formatst = "N2";
                            break;
                        case EFormatAttribute.Pourcent:
                            formatst = "P0";
                            break;
                        case EFormatAttribute.Pourcent_1:
                            formatst = "P1";
                            break;
                        case EFormatAttribute.Pourcent_2:
                            formatst = "P2";
                            break;
                        case EFormatAttribute.Pourcent_3:
                            formatst = "P3";
                            break;
                        case EFormatAttribute.SANS:
                            break;
                    }
                    // Each cast must match the boxed type exactly, which holds when TypeStringMaj
                    // comes from the same property. Oui_Non and Avec_Sans set no format string and
                    // only change booleans; a boolean with any other format keeps "True" or
                    // "False".
                    switch (TypeStringMaj)
                    {
                        case "FLOAT":
                            result = ((float)val).ToString(formatst);
                            break;
                        case "DECIMAL":
                            result = ((decimal)val).ToString(formatst);
                            break;
                        case "DOUBLE":
                            result = ((double)val).ToString(formatst);
                            break;
                        case "INT32":
                            result = ((int)val).ToString(formatst);
                            break;
                        case "DATETIME":
                            result = ((DateTime)val).ToString(formatst);
                            break;
                        case "BOOLEAN":
                            if (Format == EFormatAttribute.Oui_Non)
                            {
                                result = (bool)val == true ? "oui" : "non";
                            }
                            if (Format == EFormatAttribute.Avec_Sans)
                            {
                                result = (bool)val == true ? "avec" : "sans";
                            }
                            break;

                    }

                }
                else if (TypeStringMaj == "DATETIME" && Format == EFormatAttribute.SANS)
                {
                    result = ((DateTime)val).ToString("dd/MM/yyyy");
                }
            }
            return result;
        }



        #endregion
    }
}
