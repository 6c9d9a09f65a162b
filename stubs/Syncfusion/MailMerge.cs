// Stand-in for the mail merge of Syncfusion's DocIO package, which is not served here: fills the
// MERGEFIELD fields of a document and repeats its TableStart/TableEnd regions.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Merges into the MERGEFIELD simple fields of the document's sections. Execute maps names to
    /// values. ExecuteGroup clones the paragraphs or table rows between a group's start and end
    /// markers once per item, placing the copies before the region and then removing it. Remplir
    /// replaces each field with a run that carries its text and the field's first run formatting.
    /// </summary>
    public class MailMergeDataTable
    {
        public string Name { get; }
        public IEnumerable Data { get; }

        public MailMergeDataTable(string name, IEnumerable data)
        {
            Name = name;
            Data = data;
        }
    }

    public class MailMergeDataSet
    {
        public List<MailMergeDataTable> Tables { get; } = new List<MailMergeDataTable>();
    }

    public class MailMerge
    {
        private readonly WordDocument Document;
        public bool RemoveEmptyParagraphs { get; set; }
        public bool ClearFields { get; set; }
        public bool RemoveEmptyGroup { get; set; }

        internal MailMerge(WordDocument document)
        {
            Document = document;
        }

        /// <summary>
        /// Only simple fields are found, so merge fields built from field-character runs, which
        /// DocIO also merges, are left untouched.
        /// </summary>
        private List<W.SimpleField> Champs()
        {
            return Document.Sections.SelectMany(s => s.Corps.Descendants<W.SimpleField>()).ToList();
        }

        private static string Nom(W.SimpleField champ)
        {
            var m = Regex.Match(champ.Instruction?.Value ?? "", "^\\s*MERGEFIELD\\s+(\"[^\"]*\"|\\S+)");
            return m.Success ? m.Groups[1].Value.Trim('"') : null;
        }

        /// <summary>
        /// Puts each value in place of the fields of that name.
        /// </summary>
        public void Execute(string[] noms, string[] valeurs)
        {
            var donnees = new Dictionary<string, string>();
            for (int i = 0; i < noms.Length; i++)
                donnees[noms[i]] = valeurs[i];
            foreach (var champ in Champs())
            {
                string nom = Nom(champ), valeur;
                if (nom != null && !nom.StartsWith("TableStart:") && !nom.StartsWith("TableEnd:"))
                    Remplir(champ, donnees.TryGetValue(nom, out valeur) ? valeur : null);
            }
        }

        /// <summary>
        /// A field without a value stays unless ClearFields; a paragraph that the merge leaves
        /// empty goes with RemoveEmptyParagraphs.
        /// </summary>
        private void Remplir(W.SimpleField champ, string valeur)
        {
            if (valeur == null && !ClearFields)
                return;
            var paragraphe = champ.Ancestors<W.Paragraph>().FirstOrDefault();
            var run = new W.Run();
            var format = champ.Descendants<W.RunProperties>().FirstOrDefault();
            if (format != null)
                run.Append(format.CloneNode(true));
            WordDocument.AjouterTexte(run, valeur ?? "");
            champ.InsertBeforeSelf(run);
            champ.Remove();
            if (RemoveEmptyParagraphs && paragraphe?.Parent != null && paragraphe.InnerText.Trim() == ""
                && !paragraphe.Descendants<W.Drawing>().Any() && !paragraphe.Descendants<W.SimpleField>().Any())
                paragraphe.Remove();
        }

        /// <summary>
        /// Repeats the region between TableStart:Name and TableEnd:Name once per item, each field
        /// taking the item's property of that name. Markers in table rows repeat the rows.
        /// </summary>
        public void ExecuteGroup(MailMergeDataTable table)
        {
            var debut = Champs().FirstOrDefault(c => Nom(c) == "TableStart:" + table.Name);
            var fin = Champs().FirstOrDefault(c => Nom(c) == "TableEnd:" + table.Name);
            if (debut == null || fin == null)
                return;
            OpenXmlElement a = debut.Ancestors<W.TableRow>().FirstOrDefault(), b = fin.Ancestors<W.TableRow>().FirstOrDefault();
            if (a == null || b == null || a.Parent != b.Parent)
            {
                a = debut.Ancestors<W.Paragraph>().First();
                b = fin.Ancestors<W.Paragraph>().First();
            }
            var region = new List<OpenXmlElement> { a };
            if (a != b)
                region.AddRange(a.ElementsAfter().TakeWhile(e => e != b).Concat(new[] { b }));
            var elements = table.Data.Cast<object>().ToList();
            foreach (var element in elements)
            {
                foreach (var e in region)
                {
                    var copie = a.InsertBeforeSelf(e.CloneNode(true));
                    foreach (var champ in copie.Descendants<W.SimpleField>().ToList())
                    {
                        string nom = Nom(champ);
                        if (nom == null)
                            continue;
                        var propriete = element.GetType().GetProperty(nom);
                        var valeur = nom.StartsWith("TableStart:") || nom.StartsWith("TableEnd:") ? "" : propriete == null ? null : (propriete.GetValue(element)?.ToString() ?? "");
                        Remplir(champ, valeur);
                    }
                }
            }
            if (elements.Count > 0 || RemoveEmptyGroup)
                region.ForEach(e => e.Remove());
        }

        /// <summary>
        /// The relation list is ignored and each table is merged as a flat group in turn, unlike
        /// DocIO, which uses the list to nest child groups under their parent items.
        /// </summary>
        public void ExecuteNestedGroup(MailMergeDataSet donnees, List<DictionaryEntry> liens)
        {
            foreach (var table in donnees.Tables)
                ExecuteGroup(table);
        }
    }
}
