/*
 * Runs the program with no arguments, an unknown command, a rejected format or a missing source,
 * and checks the text `Outils.Lancer` returns, plus the `result.txt` and `timers.txt` files left
 * in the working directory.
 */
using System.IO;
using Xunit;

namespace MireTor.Tests
{
    public class ProgrammeTests
    {
        [Fact]
        public void SansArgumentDonneLUsageEtResultTxt()
        {
            // Deleting first means the later read proves that this run wrote `result.txt`, not an
            // earlier one.
            File.Delete("result.txt");
            string sortie = Outils.Lancer();
            Assert.Contains("params invalides", sortie);
            Assert.Contains("Paramêtres possibles :", File.ReadAllText("result.txt"));
            Assert.True(File.Exists("timers.txt"));
        }

        [Fact]
        public void CommandesMalFormeesDonnentLUsageOuLeMessage()
        {
            Assert.Contains("params invalides", Outils.Lancer("FOO"));
            // `IMP` with format `txt` is rejected like an unknown command, before any check on the
            // source file.
            Assert.Contains("params invalides", Outils.Lancer("IMP", "exemples/export.txt", "out.pdf", "txt"));
            // With a well-formed command, a missing source gives the access message instead of the
            // usage text.
            Assert.Contains("Le fichier source n'éxiste pas ou n'est pas accessible", Outils.Lancer("IMP", "absent.txt", "out.docx", "doc"));
            Assert.Contains("Le fichier source n'éxiste pas ou n'est pas accessible", Outils.Lancer("IMG", "absent.txt", "out.png"));
        }
    }
}
