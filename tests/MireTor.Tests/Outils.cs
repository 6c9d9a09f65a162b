using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using MireTor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MireTor.Tests
{
    /// <summary>
    /// Runs the program as its users do, from the output folder that holds Template/ and the
    /// example exports, and reads back what it writes.
    /// </summary>
    internal static class Outils
    {
        internal static void Dossier()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        internal static string Lancer(params string[] args)
        {
            Dossier();
            var sortie = new StringWriter();
            var ancienne = Console.Out;
            Console.SetOut(sortie);
            try
            {
                // Each run starts with an empty result, as in a new process.
                typeof(GImpression).Assembly.EntryPoint.DeclaringType.GetField("ret", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
                typeof(GImpression).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(ancienne);
            }
            return sortie.ToString();
        }

        internal static string Docx(string chemin, string partie = "word/document.xml")
        {
            using (var zip = ZipFile.OpenRead(chemin))
                return string.Concat(zip.Entries.Where(e => e.FullName.StartsWith(partie)).Select(e => new StreamReader(e.Open()).ReadToEnd()));
        }

        /// <summary>
        /// The text of each paragraph of a document.xml, the paragraphs joined by "|".
        /// </summary>
        internal static string Texte(string xml)
        {
            return string.Join("|", Regex.Matches(xml, "<w:p[ >].*?</w:p>").Cast<Match>().Select(p => string.Concat(Regex.Matches(p.Value, "<w:t[^>]*>([^<]*)</w:t>").Cast<Match>().Select(t => t.Groups[1].Value))));
        }

        internal static string Pdf(string chemin)
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "-layout \"" + chemin + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string texte = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return texte;
        }
    }
}
