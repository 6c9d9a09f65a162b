/*
 * Starts the LanleVo server under mono before each test, waits for its port, runs UPSYS commands
 * through Outils.Lancer, checks their console output, then kills the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace MireTor.Tests
{
    /// <summary>
    /// UPSYS against the LanleVo stand-in, started on ports of this machine for these tests.
    /// </summary>
    public class LiaisonTests : IDisposable
    {
        private readonly Process Serveur;

        public LiaisonTests()
        {
            Outils.Dossier();
            GLiaison.UrlApiLanleVo = "http://localhost:58123";
            Serveur = Process.Start(new ProcessStartInfo("mono", "LanleVo.exe http://localhost:58123/ http://localhost:50123/") { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, about ten seconds; if the port never opens the
            // loop ends silently and the commands fail instead.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("localhost", 58123))
                        break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // Waiting for exit frees the port before the next test starts another server.
            Serveur.Kill();
            Serveur.WaitForExit();
        }

        [Fact]
        public void JetonPuisEnvoi()
        {
            // The token is the first output line; Guid.Parse throws, failing the test, if it is
            // not a GUID.
            string jeton = Outils.Lancer("UPSYS", "TOKEN", "cabinet", "sophie", "secret").Split('\n')[0].Trim();
            Guid.Parse(jeton);
            Assert.Contains("Fichier export_rgpd.txt importé : 7 lignes", Outils.Lancer("UPSYS", "SEND", jeton, "exemples/export_rgpd.txt"));
            Assert.True(File.Exists("imports/export_rgpd.txt"));
        }

        [Fact]
        public void RefusEtMauvaisArguments()
        {
            Assert.Contains("Identifiants refusés pour sophie", Outils.Lancer("UPSYS", "TOKEN", "cabinet", "sophie", "faux"));
            Assert.Contains("Jeton inconnu", Outils.Lancer("UPSYS", "SEND", Guid.NewGuid().ToString(), "exemples/export_rgpd.txt"));
            Assert.Contains("params invalides", Outils.Lancer("UPSYS", "TOKEN", "a", "b"));
        }
    }
}
