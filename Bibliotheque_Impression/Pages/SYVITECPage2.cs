/*
 * Holds the client name, three adviser names and three partner slots, each with a name, a role and
 * an action, for a mail-merged page. Two computed string properties sum up the partner slots for
 * the template: a flag that is empty or "Oui", and a count of the filled slots. A slot counts as
 * filled when its name is not null, empty or whitespace, whatever its role and action hold.
 */
namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage2 : DataImpression
    {
        public string NomClient { get; set; }
        public string PrenomClient { get; set; }
        public string ConseillerProtectionSociale { get; set; }
        public string ConseillerPlacementFinancier { get; set; }
        public string ConseillerTransmissionPatrimoine { get; set; }
        public string Partenaire1 { get; set; }
        public string Partenaire1Fonction { get; set; }
        public string Partenaire1Action { get; set; }
        public string Partenaire2 { get; set; }
        public string Partenaire2Fonction { get; set; }
        public string Partenaire2Action { get; set; }
        public string Partenaire3 { get; set; }
        public string Partenaire3Fonction { get; set; }
        public string Partenaire3Action { get; set; }


        /// <summary>
        /// Retourne Oui si au moins un partenaire n'ets pas vide et non si tous les partenaires sont vides.
        /// </summary>
        public string PartenaireSaisie { 
            get
            {
                // Returns an empty string, not "Non", when all three names are blank; for example,
                // only Partenaire2 set gives "Oui".
                return (string.IsNullOrWhiteSpace(Partenaire1) && string.IsNullOrWhiteSpace(Partenaire2) && string.IsNullOrWhiteSpace(Partenaire3)) ? "" : "Oui";
            }
        }

        /// <summary>
        /// Retourne le nombre de partenaires.
        /// </summary>
        public string NbPartenaire
        {
            get
            {
                // Each non-blank name is counted on its own, so gaps are allowed: Partenaire1 and
                // Partenaire3 set with Partenaire2 blank gives "2".
                int res= 0;
                if (!string.IsNullOrWhiteSpace(Partenaire1))
                {
                    res++;
                }
                if (!string.IsNullOrWhiteSpace(Partenaire2))
                {
                    res++;
                }
                if (!string.IsNullOrWhiteSpace(Partenaire3))
                {
                    res++;
                }
                //Et on retourne le résultat
                return res.ToString();
            }
        }

        public DataSYVITECPage2() : base()
        {
        }
    }
    public class SYVITECPage2 : JsonElementImpression
    {
        public new DataSYVITECPage2 Data
        {
            get { return (DataSYVITECPage2)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECPage2() : base()
        {
            TypeRemplissage = ETypeRemplissage.Publipostage;
            NomTemplate = "AG2Rpage2.docx";
            Data = new DataSYVITECPage2();
        }
    }
}
