/*
 * Lays out three tables in code, LstActif, LstBudgetaire and LstSociale, each under a numbered
 * heading taken from a DescriptionPeriode. GeneratePageCodeWithSource builds three parallel lists
 * of headings, column widths and page-break flags, with one entry per table in the same order as
 * Arrays. It passes them, with the optional source document, to GeneratePageTableauCode.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPageDonneePatrimonial : DataImpression
    {
        public List<SYVITECRow> LstActif { get; set; }
        public int NbLigneActif { get => LstActif.Count; }
        public List<SYVITECRow> LstBudgetaire { get; set; }
        public int NbLigneBudgetaire { get => LstBudgetaire.Count; }
        public List<SYVITECRow> LstSociale { get; set; }
        public int NbLigneSociale { get => LstSociale.Count; }

        public List<List<SYVITECRow>> Arrays
        {
            get => new List<List<SYVITECRow>> { LstActif, LstBudgetaire, LstSociale };
        }

        public DataSYVITECPageDonneePatrimonial()
        {
            LstActif = new List<SYVITECRow>();
            LstBudgetaire = new List<SYVITECRow>();
            LstSociale = new List<SYVITECRow>();
        }
    }

    public class SYVITECPageDonneePatrimonial : JsonElementImpression
    {
        public new DataSYVITECPageDonneePatrimonial Data { get { return (DataSYVITECPageDonneePatrimonial)base.Data; } set { base.Data = value; } }


        public SYVITECPageDonneePatrimonial()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            Data = new DataSYVITECPageDonneePatrimonial();

            // Sets the inherited paragraph flag, which no other page in this folder sets.
            paragraph = true;
        }

        internal override List<WSection> GeneratePageCodeWithSource(WordDocument docSource = null)
        {
            // Each heading gets an empty PhrasesDescription list rather than null, and
            // TitreNumPeriode numbers the headings 1 to 3.
            var periodesValues = new List<DescriptionPeriode> {
                new DescriptionPeriode()
                {
                    TitrePeriode ="Votre Situation patrimoniale globale",
                    PhrasesDescription = new List<string>(),
                    TitreNumPeriode = "1"
                },
                new DescriptionPeriode()
                {
                    TitrePeriode ="Votre Situation budgétaire",
                    PhrasesDescription = new List<string>(),
                    TitreNumPeriode = "2"
                },
                new DescriptionPeriode()
                {
                    TitrePeriode ="Votre Situation sociale",
                    PhrasesDescription = new List<string>(),
                    TitreNumPeriode = "3"
                }
            };

            // The first two tables get four widths of 120 each. The third gets one of 120 and four
            // of 90, so all three lists sum to 480: 4 × 120 and 120 + 4 × 90.
            var cellwiths = new List<List<int>> {
                new List<int>() { 120, 120, 120,120 },
                new List<int>() { 120, 120, 120, 120 },
                new List<int>() { 120, 90, 90, 90, 90 }
            };

            // Only the second flag is true, which is the entry matching LstBudgetaire.
            var sautsDePage = new List<bool> { false, true, false };
            // docSource is passed through unchanged and defaults to null.
            return GeneratePageTableauCode(Data.Arrays, periodesValues, 840, "", "", "", "", "", 4, cellwiths, 15, false, true, null, sautsDePage, "SYVITECPage0-entete.docx", docSource);
        }
    }

}
