using System.IO;
using Xunit;

namespace MireTor.Tests
{
    public class ProgrammeTests
    {
        [Fact]
        public void SansArgumentDonneLUsageEtResultTxt()
        {
            File.Delete("result.txt");
            string sortie = Outils.Lancer();
            Assert.Contains("params invalides", sortie);
            Assert.Contains("Paramêtres possibles :", File.ReadAllText("result.txt"));
            Assert.True(File.Exists("timers.txt"));
        }
    }
}
