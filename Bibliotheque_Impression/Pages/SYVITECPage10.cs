/*
 * Lays out five tables in code on AG2Rpage10.docx from LstCapitauxExistant, LstLiquiditeFuture,
 * LstTransmission, LstCessionImmo and LstDivers, each a list of SYVITECRow. Arrays hands them to
 * GeneratePageTableauCode in that fixed order, under a single subtitle and with the shared header
 * template.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage10 : DataImpression
    {
        public List<SYVITECRow> LstCapitauxExistant { get; set; }

        public List<SYVITECRow> LstLiquiditeFuture { get; set; }

        public List<SYVITECRow> LstTransmission { get; set; }

        public List<SYVITECRow> LstCessionImmo { get; set; }

        public List<SYVITECRow> LstDivers { get; set; }

        public List<List<SYVITECRow>> Arrays
        {
            // This is the order passed to GeneratePageTableauCode. Each read builds a new outer
            // list around the same five inner lists.
            get => new List<List<SYVITECRow>> { LstCapitauxExistant, LstLiquiditeFuture, LstTransmission, LstCessionImmo, LstDivers };
        }

        public DataSYVITECPage10()
        {
            // Each list starts empty, so a table with no rows goes out as an empty list rather
            // than null.
            LstCapitauxExistant = new List<SYVITECRow>();
            LstLiquiditeFuture = new List<SYVITECRow>();
            LstTransmission = new List<SYVITECRow>();
            LstCessionImmo = new List<SYVITECRow>();
            LstDivers = new List<SYVITECRow>();
        }
    }

    public class SYVITECPage10 : JsonElementImpression
    {
        public new DataSYVITECPage10 Data { get => (DataSYVITECPage10)base.Data; set => base.Data = value; }


        public SYVITECPage10()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "AG2Rpage10.docx";
            Data = new DataSYVITECPage10();
        }

        internal override List<WSection> GeneratePageCode()
        {
            return GeneratePageTableauCode(Data.Arrays, null, 840, "", "Etat de vos capitaux présent ou envisagés pour le futur", "", "", "", 4, null, 15, false, false, null, null, "SYVITECPage0-entete.docx", null);
        }
    }

}
