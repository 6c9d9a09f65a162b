/*
 * Manager cover page, filled in PageDeGarde mode from the standard cover-page data; only its
 * template differs from the Teo cover.
 */
using Syncfusion.DocIO.DLS;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class SYVITECTeoMGarde : JsonElementImpression
    {
        public new DataSYVITECPage0 Data
        {
            get { return (DataSYVITECPage0)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoMGarde() : base()
        {
            TypeRemplissage = ETypeRemplissage.PageDeGarde;
            NomTemplate = "./Manager/SYVITECTeoMPage0-entete.docx";
            Data = new DataSYVITECPage0();
        }
    }
}
