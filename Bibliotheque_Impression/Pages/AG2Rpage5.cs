/*
 * Fills one repeating group of AG2Rpage5.docx, named PeriodeData, with one row per entry of
 * Data.Periodes. The same DataSYVITECPage5 type also serves as the second data set of
 * SYVITECPage7, which reads its Periodes list.
 */
using Bibliotheque_Impression.Facades;
using System;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;


namespace Bibliotheque_Impression.Pages
{
    public class PeriodeData
    {
        public int IndexPeriode { get; set; }

        public string Titre { get; set; } = "Titre";

        /// <summary>
        /// The default is taken when each PeriodeData is created, so a period left unset shows its
        /// creation time rather than a fixed date.
        /// </summary>
        public DateTime DebutPeriode { get; set; } = DateTime.Now;

        public string Description { get; set; } = "Description";
    }

    public class DataSYVITECPage5 : DataImpression
    {
        public List<PeriodeData> Periodes { get; set; } = new List<PeriodeData>();
    }

    public class SYVITECPage5 : JsonElementImpression
    {
        public new DataSYVITECPage5 Data { get { return (DataSYVITECPage5)base.Data; } set { base.Data = value; } }
        public SYVITECPage5()
        {
            TypeRemplissage = ETypeRemplissage.PublipostageTable;
            NomTemplate = "AG2Rpage5.docx";
            Data = new DataSYVITECPage5();
        }

        /// <summary>
        /// "PeriodeData" is the group name the template must use for this table.
        /// </summary>
        internal override MailMergeDataTable InitialiseDataTable()
        {
            return new MailMergeDataTable("PeriodeData", Data.Periodes);
        }
    }

}
