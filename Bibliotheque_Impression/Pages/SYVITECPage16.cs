/*
 * Defines a mail-merge page for AG2Rpage16.docx whose data is twenty-four string properties:
 * Accopagement and Priorite values, each split into an ENT and a PERS series. No data method is
 * overridden here, so the values reach the template through the inherited handling for
 * Publipostage.
 */
using Bibliotheque_Impression.Facades;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage16 : DataImpression
    {
        /// <summary>
        /// For both prefixes, the ENT series runs from 1 to 4 and the PERS series from 1 to 8. Each
        /// property stays null until assigned.
        /// </summary>
        public string AccopagementENT1 { get; set; }
        public string AccopagementENT2 { get; set; }
        public string AccopagementENT3 { get; set; }
        public string AccopagementENT4 { get; set; }
        public string AccopagementPERS1 { get; set; }
        public string AccopagementPERS2 { get; set; }
        public string AccopagementPERS3 { get; set; }
        public string AccopagementPERS4 { get; set; }
        public string AccopagementPERS5 { get; set; }
        public string AccopagementPERS6 { get; set; }
        public string AccopagementPERS7 { get; set; }
        public string AccopagementPERS8 { get; set; }

        public string PrioritePERS1 { get; set; }
        public string PrioritePERS2 { get; set; }
        public string PrioritePERS3 { get; set; }
        public string PrioritePERS4 { get; set; }
        public string PrioritePERS5 { get; set; }
        public string PrioritePERS6 { get; set; }
        public string PrioritePERS7 { get; set; }
        public string PrioritePERS8 { get; set; }

        public string PrioriteENT1 { get; set; }
        public string PrioriteENT2 { get; set; }
        public string PrioriteENT3 { get; set; }
        public string PrioriteENT4 { get; set; }


        public DataSYVITECPage16()
        {

        }
    }

    public class SYVITECPage16 : JsonElementImpression
    {
        /// <summary>
        /// Stores the value in base.Data and casts it back, so the base printing code and this page
        /// see the same DataSYVITECPage16.
        /// </summary>
        public new DataSYVITECPage16 Data { get { return (DataSYVITECPage16)base.Data; } set { base.Data = value; } }


        public SYVITECPage16()
        {
            TypeRemplissage = ETypeRemplissage.Publipostage;
            NomTemplate = "AG2Rpage16.docx";
            Data = new DataSYVITECPage16();
        }

    }

}
