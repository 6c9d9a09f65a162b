/*
 * Inserts its template as it is, with no fill, while its data carries a number of dividers.
 */
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECTeoIntercalaires : DataImpression
    {
        /// <summary>
        /// Nombre d'intercalaires
        /// </summary>
        public int NbIntercalaires { get; set; }
        public DataSYVITECTeoIntercalaires() : base()
        {
        }
    }
    public class SYVITECTeoIntercalaires : JsonElementImpression
    {
        public new DataSYVITECTeoIntercalaires Data
        {
            get { return (DataSYVITECTeoIntercalaires)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoIntercalaires() : base()
        {
            // With fill type none, the template is used without a merge, and this class never
            // reads NbIntercalaires.
            TypeRemplissage = ETypeRemplissage.none;
            Data = new DataSYVITECTeoIntercalaires();
            NomTemplate = "/Teo/SYVITECTeoIntercalaires.docx";
        }
    }
}
