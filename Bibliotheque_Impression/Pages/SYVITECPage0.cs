/*
 * Defines the data for a cover page filled in PageDeGarde mode: client name and civility, period
 * bounds kept as strings, situation and print dates, adviser contact details and first-advice
 * markers. The page element starts with an empty data object, so callers fill its properties
 * before printing.
 */
using Syncfusion.DocIO.DLS;
using System;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage0 : DataImpression
    {
        public string Civilite { get; set; }
        public string NomClient { get; set; }
        public string DateDebut { get; set; }
        public string DateFin { get; set; }
        public DateTime DateSituation { get; set; }
        public string NomConseiller { get; set; }
        public string PrenomConseiller { get; set; }
        public string TelConseiller { get; set; }
        /// <summary>
        /// Null when no first-advice date is known; IsPremierConseil is stored separately and is
        /// not derived from it.
        /// </summary>
        public DateTime? DatePremierConseil { get; set; }
        public bool IsPremierConseil { get; set; }
        public string DateRapportProvie { get; set; }
        /// <summary>
        /// Date d'impression
        /// </summary>
        public DateTime DateImpression { get; set; } = DateTime.Now;
        public DataSYVITECPage0() : base()
        {
        }
    }
    public class SYVITECPage0 : JsonElementImpression
    {
        public new DataSYVITECPage0 Data
        {
            get { return (DataSYVITECPage0)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECPage0() : base()
        {
            TypeRemplissage = ETypeRemplissage.PageDeGarde;
            NomTemplate = "AG2Rpage0-entete.docx";
            Data = new DataSYVITECPage0();
        }
    }
}
