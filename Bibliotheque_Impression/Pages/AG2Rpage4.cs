/*
 * Declares a plain mail-merge page for AG2Rpage4.docx whose data class adds no members of its own
 * to DataImpression.
 */
using Bibliotheque_Impression.Facades;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage4 : DataImpression
    {
        public DataSYVITECPage4()
        {
        }
    }

    public class SYVITECPage4 : JsonElementImpression
    {
        public new DataSYVITECPage4 Data { get { return (DataSYVITECPage4)base.Data; } set { base.Data = value; } }
        public SYVITECPage4()
        {
            TypeRemplissage = ETypeRemplissage.Publipostage;
            NomTemplate = "AG2Rpage4.docx";
            Data = new DataSYVITECPage4();
        }
    }

}
