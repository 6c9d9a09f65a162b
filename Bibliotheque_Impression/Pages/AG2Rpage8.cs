/*
 * Holds a page filled by mail merge: DataSYVITECPage8 keeps the table as rows of string cells, and
 * SYVITECPage8 ties that data to its Word template.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
using System.Linq;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage8 : DataImpression
    {
        public int Nbcolonne
        {
            // First() throws when Lst is empty. The column count comes from the first row only.
            get { return Lst.First().Length; }
        }

        public int NbLigne
        {
            get
            {
                return Lst.Count;
            }
        }

        public List<string[]> Lst { get; set; }

        public DataSYVITECPage8()
        {
            // Lst starts empty, so Nbcolonne throws until a first row is added.
            Lst = new List<string[]>();
        }
    }

    public class SYVITECPage8 : JsonElementImpression
    {
        /// <summary>
        /// The getter casts, so another data type set here makes it throw.
        /// </summary>
        public new DataSYVITECPage8 Data { get { return (DataSYVITECPage8)base.Data; } set { base.Data = value; } }
        public SYVITECPage8()
        {
            TypeRemplissage = ETypeRemplissage.Publipostage;
            NomTemplate = "AG2Rpage8.docx";
            Data = new DataSYVITECPage8();
        }
    }

}
