/*
 * Sample mail-merge page: a titled list of people, a page class set to table-based fill with the
 * template name "TemplateTest.docx", and an override that turns the people list into Syncfusion
 * merge data.
 */
using System.Collections.Generic;

namespace Bibliotheque_Impression.Pages
{

    public class Personne
    {
        public string Nom { get; set; }

        public string Prenom { get; set; }

        public string DateNaiss { get; set; }
    }
    public class DataTestPubliPage : DataImpression
    {
        public string TitreTableau { get; set; }

        public List<Personne> Personnes { get; set; }

        public DataTestPubliPage()
        {
            // The list starts empty rather than null, so the merge table is built from a real
            // collection even when no person is added.
            Personnes = new List<Personne>();
        }
    }

    public class TestPagePublipostage : JsonElementImpression
    {

        public DataTestPubliPage Data { get; set; }

        public TestPagePublipostage()
        {
            this.TypeRemplissage = ETypeRemplissage.PublipostageTable;
            this.NomTemplate = "TemplateTest.docx";
            Data = new DataTestPubliPage();
        }

        /// <summary>
        /// Wraps the current Personnes list under the group name "Personne".
        /// </summary>
        internal override Syncfusion.DocIO.DLS.MailMergeDataTable InitialiseDataTable()
        {
            return new Syncfusion.DocIO.DLS.MailMergeDataTable("Personne", Data.Personnes);
        }
    }
}
