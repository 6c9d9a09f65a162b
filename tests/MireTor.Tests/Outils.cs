using System;
using System.IO;
using System.IO.Compression;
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
        internal static string Lancer(params string[] args)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var sortie = new StringWriter();
            var ancienne = Console.Out;
            Console.SetOut(sortie);
            try
            {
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
            using (var lecteur = new StreamReader(zip.GetEntry(partie).Open()))
                return lecteur.ReadToEnd();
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
