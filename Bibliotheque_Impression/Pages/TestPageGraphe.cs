/*
 * Sample chart data holding assets, liabilities and chart dimensions, plus a page class whose
 * constructor sets its fill type to Graphe and creates an empty data record.
 */
namespace Bibliotheque_Impression.Pages
{
    public class DataTestGraphe : DataImpression
    {
        public double Actif { get; set; }

        public double Passif { get; set; }

        /// <summary>
        /// Recomputed on every read and has no setter; for example Actif 100 and Passif 40 give 60.
        /// </summary>
        public double Actif_Net
        {
            get { return Actif - Passif; }
        }

        public double LargeurGrapheActif { get; set; }

        public double HauteurGrapheActif { get; set; }
    }

    public class TestPageGraphe : JsonElementImpression
    {
        public DataTestGraphe Data { get; set; }

        public TestPageGraphe():base()
        {
            this.TypeRemplissage = ETypeRemplissage.Graphe;
            Data = new DataTestGraphe();
        }
    }
}
