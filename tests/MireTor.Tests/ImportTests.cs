/*
 * Checks how Import splits sections and periods on small inline lists, then imports
 * exemples/export.txt whole, with lines swapped through Importer to reach other branches. The last
 * test clears Import's static catalogue and runs from another folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Bibliotheque_Impression;
using Xunit;

namespace MireTor.Tests
{
    /// <summary>
    /// The rules of Import that the reports rest on, on the example export or a variant of it.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// Arguments are pairs, a line of the file then its replacement; only the first equal line
        /// is replaced, and a missing line gives index -1 and an exception.
        /// </summary>
        private static ObjectImpression Importer(params string[] remplacements)
        {
            Outils.Dossier();
            var lignes = File.ReadAllLines("exemples/export.txt").ToList();
            for (int i = 0; i < remplacements.Length; i += 2)
                lignes[lignes.IndexOf(remplacements[i])] = remplacements[i + 1];
            return Import.GetImport(lignes);
        }

        [Fact]
        public void SectionsEtPeriodes()
        {
            // The section opened by DEBUTETAPE05 never reaches FINETAPE and is dropped, as is the
            // line outside any section; key "a" finds line "A".
            var sections = Import.GetSections(new List<string> { "DEBUTETAPE04;x", "A;1;un", "FINETAPE", "hors;0;section", "DEBUTETAPE05", "DEBUTPERIODE;0;", "B;1;deux", "FINPERIODE;0;", "DEBUTPERIODE;0;", "C;2;trois", "FINPERIODE;0;" });
            Assert.Equal("04", sections.Single().Libelle);
            Assert.Equal("un", sections[0].GetString("a", 1));
            var periodes = Import.GetPeriodes(Import.GetSections(new List<string> { "DEBUTETAPE05", "DEBUTPERIODE;0;", "B;1;deux", "FINPERIODE;0;", "DEBUTPERIODE;0;", "C;2;trois", "FINPERIODE;0;", "FINETAPE" })[0].Pairs);
            Assert.Equal(new[] { "B", "C" }, periodes.Select(p => p.Single().Cle));
        }

        [Fact]
        public void DureesEtTotauxDeLAnalyse()
        {
            var analyse = Importer().PageTableauAnalyseSituation;
            Assert.Equal("36 mois", analyse.Lst[2][1]);
            Assert.Equal("72 mois", analyse.Lst[2][2]);
            // Years add up: 36 months give 3, 36 + 72 give 9. Monthly amounts are cut to whole
            // units: 13 000 / 12 gives 1 083, × 36 = 38 988; -8 000 / 12 gives -666, × 72 = -47
            // 952.
            Assert.Equal("9 an(s)", analyse.Lst[3][3]);
            Assert.Equal(new[] { "", "3 an(s)", "9 an(s)" }, analyse.Totaux.TotalDureeAnnee);
            // (66 000 - 8 000 - 45 000) / 12 * 36, then (36 000 - 4 000 - 40 000) / 12 * 72
            Assert.Equal(new[] { "", 38988.ToString("C0"), (38988 - 47952).ToString("C0") }, analyse.Totaux.TotalManque);
        }

        [Fact]
        public void SigneDuPatrimoineNet()
        {
            var positif = Importer().PageDonneePatrimonial.LstActif;
            Assert.Equal(new[] { "", "", "Montant de l'actif net", 320000.ToString("C0") }, positif.Last());
            Assert.Equal((-150000).ToString("C0"), positif[positif.Count - 2][3]);
            // Raising one liability from 150 000 to 600 000 turns 320 000 into -130 000, moved to
            // the liability side with its label first.
            var negatif = Importer("TABMONTANTPASSIF;1;150000", "TABMONTANTPASSIF;1;600000").PageDonneePatrimonial.LstActif;
            Assert.Equal(new[] { "Montant du passif net", (-130000).ToString("C0"), "", "" }, negatif.Last());
        }

        [Fact]
        public void CatalogueDesAccompagnements()
        {
            var lignes = Importer().PageAccompagnementAvance.Rows;
            Assert.Equal(new[] { "Personnel", "Bilan retraite", "Estimation des droits à la retraite et des options de rachat", "Luc Bernard", "09/2024" }, lignes[1]);
            Assert.Equal("Transmission d'entreprise", lignes[2][1]);
            var inconnu = Importer("ACCOMPDETAIL;1;1", "ACCOMPDETAIL;1;99").PageAccompagnementAvance.Rows;
            Assert.Equal(2, inconnu.Count);
            Assert.Equal("Maître LEROY", inconnu[1][3]);
            // Run from a folder without Template/: every code is unknown.
            var lignesExport = File.ReadAllLines("exemples/export.txt").ToList();
            // Clearing the static catalogue makes the next import read it again from the current
            // folder.
            typeof(Import).GetField("Accompagements", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Environment.CurrentDirectory = Path.GetTempPath();
            Assert.Single(Import.GetImport(lignesExport).PageAccompagnementAvance.Rows);
        }
    }
}
