/*
 * Teo cover page, filled in PageDeGarde mode from the same data type as the standard cover page.
 */
using Syncfusion.DocIO.DLS;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class SYVITECTeoGarde : JsonElementImpression
    {
        public new DataSYVITECPage0 Data
        {
            get { return (DataSYVITECPage0)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoGarde() : base()
        {
            TypeRemplissage = ETypeRemplissage.PageDeGarde;
            NomTemplate = "./Teo/SYVITECTeoPage0-entete.docx";
            Data = new DataSYVITECPage0();
        }
    }
}
