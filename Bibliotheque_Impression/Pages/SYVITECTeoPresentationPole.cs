/*
 * Static page: the template is inserted without fill and no data object is attached.
 */
namespace Bibliotheque_Impression.Pages
{
    public class SYVITECTeoPresentationPole : JsonElementImpression
    {
        public new DataImpression Data
        {
            get { return base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoPresentationPole() : base()
        {
            TypeRemplissage = ETypeRemplissage.none;
            NomTemplate = "Teo/SYVITECTeoPole.docx";
            // Data stays null because nothing is merged.
            Data = null;
        }
    }
}
