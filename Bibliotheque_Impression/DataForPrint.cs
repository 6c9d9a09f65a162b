/*
 * Defines the shared base for printable page data, a property attribute that tags each field with
 * a formatting style, and container classes that gather the page and graph data objects for three
 * kinds of printed document. The formatting style is read back by reflection, either from an
 * object and a property name or from a PropertyInfo, and falls back to SANS when a property
 * carries no tag.
 */
using System;
using System.Reflection;
using Bibliotheque_Impression.Pages;

namespace Bibliotheque_Impression
{
    /// <summary>
    /// SerializableAttribute is not inherited, so each derived page data class needs its own mark
    /// to be serializable.
    /// </summary>
    [Serializable]
    public abstract class DataImpression
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Restricted to properties, and since AllowMultiple is left at its default, a property can
    /// carry at most one style.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FormatAttribute : Attribute
    {
        public FormatAttribute(EFormatAttribute Style)
        {
            this.Value = Style;
        }
        public EFormatAttribute Value { get; }

        /// <summary>
        /// The property is looked up on the runtime type of Src, so properties declared on a
        /// derived class are found even when Src is typed as a base class; PropertyName must name a
        /// public property of that type.
        /// </summary>
        public static EFormatAttribute Format(object Src, string PropertyName)
        {
            var p = Src.GetType().GetProperty(PropertyName).GetCustomAttribute(typeof(FormatAttribute), true) as FormatAttribute;
            // Properties without a Format attribute are treated as SANS.
            return p != null ? p.Value : EFormatAttribute.SANS;
        }
        /// <summary>
        /// Overload for callers that already hold a PropertyInfo, for example while looping over a
        /// type's properties; it applies the same SANS fallback.
        /// </summary>
        public static EFormatAttribute Format(System.Reflection.PropertyInfo Pinfo)
        {
            var p = Pinfo.GetCustomAttribute(typeof(FormatAttribute)) as FormatAttribute;
            return p != null ? p.Value : EFormatAttribute.SANS;
        }
    }



    /// <summary>
    /// Each property holds the data for one page or graph of the document; all start as null until
    /// assigned.
    /// </summary>
    public class ObjectImpression
    {
        public DataSYVITECGraphFlux GraphFlux { get; set; }
        public DataSYVITECGraphFluxStock GraphFluxStock { get; set; }
        public DataSYVITECGraphStockMobilisable GraphStockMobilisable { get; set; }
        public DataSYVITECGraphSuccession GraphSuccession { get; set; }

        public DataSYVITECPage0 PageGarde { get; set; }
        public DataSYVITECPage1 Page1 { get; set; }
        public DataSYVITECPage2 PageAccompagnant { get; set; }
        public DataSYVITECPageContextSituation PageContextSituation { get; set; }
        public DataSYVITECPageContextSituation2 PageContextSituation2 { get; set; }
        public DataSYVITECPageDonneePatrimonial PageDonneePatrimonial { get; set; }
        public DataSYVITECPage3 PageProjetVie { get; set; }
        public DataSYVITECPage5 PageDescptionProjet { get; set; }
        public DataSYVITECPage6 PageTableauAnalyseSituation { get; set; }
        public DataSYVITECPage9 PageTableauEtatBesion { get; set; }
        public DataSYVITECPage10 PageRecapHorizon { get; set; }
        public DataSYVITECPage13 PageProjetFinancable { get; set; }
        public DataSYVITECPage14 PageComparaisonAvantApres { get; set; }
        public DataSYVITECPage15 PageConclusionSuggestion { get; set; }
        public DataSYVITECPage16 PageSouhaitAccompagnement { get; set; }
        public DataSYVITECPage17 PageAccompagnementAvance { get; set; }

        public DataSYVITECImage DetailsStrategie { get; set; }
        public DataSYVITECTeoProblematique PageProblematique { get; set; }
    }

    public class ObjectImpressionTeo
    {

        public DataSYVITECPage0 PageGarde { get; set; }
        /// <summary>
        /// Typed as the base DataImpression, so any derived page data class can be supplied here,
        /// as for PageTeo.
        /// </summary>
        public DataImpression PageSommaire { get; set; }
        public DataSYVITECPage0 PageCnil { get; set; }
        public DataImpression PageTeo { get; set; }
        public DataSYVITECTeoProblematique PageProblematique { get; set; }
        public DataSYVITECTeoStrategie PageStrategie { get; set; }
        public DataSYVITECTeoDetailStrategie DetailsStrategie { get; set; }
        public DataSYVITECTeoFeuilleRoute PageFeuilleRoute { get; set; }
        public DataSYVITECImagePaysage PageChronos { get; set; }
        public DataSYVITECTeoSwot PageSwot { get; set; }
        public DataSYVITECTeoIntercalaires Intercalaires { get; set; }
        public DataSYVITECTeoSuggestion PageSuggestion { get; set; }
        public DataSYVITECPage17 PageAccompagement { get; set; }
    }

    public class ObjectImpressionRGPD
    {
        public DataSYVITEC_RGPD_Page1 RGPD_Page1 { get; set; }
    }
}
