/*
 * Mail-merge page whose fields come from cover-page data turned into name/value pairs.
 */
using Syncfusion.DocIO.DLS;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class SYVITECTeoCnil : JsonElementImpression
    {
        /// <summary>
        /// Kept apart from base.Data, which this class never sets; InitialiseData reads this
        /// property instead.
        /// </summary>
        public DataSYVITECPage0 Data { get; set; }
        public SYVITECTeoCnil() : base()
        {
            TypeRemplissage = ETypeRemplissage.Publipostage;
            NomTemplate = "./Teo/SYVITECTeoCnil.docx";
            Data = new DataSYVITECPage0();
        }
        /// <summary>
        /// Récupère les données de la page 0
        /// </summary>
        /// <returns></returns>
        internal override List<KeyValuePair<string, string>> InitialiseData()
        {
            return GetKeyValuePairs(Data);
        }
    }
}
