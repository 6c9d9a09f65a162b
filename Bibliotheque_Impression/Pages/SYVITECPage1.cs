/*
 * Mail-merge page that carries an optional first-advice date and picks its template from the IsTeo
 * constructor flag.
 */
using System;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage1 : DataImpression
    {
        public DateTime? DatePremierConseil { get; set; }
        public bool IsPremierConseil { get; set; }

        public DataSYVITECPage1(DateTime? datePremierConseil = null, bool IsPremierConseil = false): base()
        {
            DatePremierConseil = datePremierConseil;
            this.IsPremierConseil = IsPremierConseil;
        }
    }
    public class SYVITECPage1 : JsonElementImpression
    {
        public new DataSYVITECPage1 Data
        {
            get { return (DataSYVITECPage1)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECPage1(DateTime? datePremierConseil = null, bool IsTeo = false) : base()
        {
            TypeRemplissage = ETypeRemplissage.Publipostage;
            // IsTeo false, the default, selects the standard template and true selects the Teo
            // one.
            if(!IsTeo)
            {
                NomTemplate = "AG2Rpage1.docx";
            }
            else
            {
                NomTemplate = "AG2Rpage1Teo.docx";
            }

            // Only the date is forwarded; IsPremierConseil starts false here.
            Data = new DataSYVITECPage1(datePremierConseil, false);
        }
    }
}
