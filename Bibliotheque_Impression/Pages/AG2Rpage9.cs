/*
 * SYVITECRow is a growable row of string cells that carries IsTitre, IsResult and IsEntete flags
 * alongside them. The table pages keep lists of these rows and hand them to
 * GeneratePageTableauCode. Page 9 lays out one such list under a fixed title and subtitle, with
 * the shared header template.
 */
using Bibliotheque_Impression.Facades;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.DocIO.DLS;


namespace Bibliotheque_Impression.Pages
{
    public class SYVITECRow : IEnumerable<string>
    {

        private List<string> Cols { get; set; }

        public bool IsTitre { get; set; }
        public bool IsResult { get; set; }
        public bool IsEntete { get; set; }
        /// <summary>
        /// A row counts as empty when every cell is null, empty or whitespace; a row with no cells
        /// at all is also empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                for (int i = 0; i < Cols.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(Cols[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        public int NbColonnes { get => Cols.Count; }

        public SYVITECRow()
        {
            Cols = new List<string>();
        }

        public SYVITECRow(List<string> Columns)
        {
            // The list passed in is kept as is, not copied, so later changes to it change the row
            // too.
            Cols = Columns;
        }

        public string this[int Idx]
        {
            // Reading past the end gives null instead of throwing, so a short row can be asked for
            // a column it lacks; a negative index still throws from List.
            get => Idx >= Cols.Count ? null : Cols[Idx];
            set
            {
                // Writing past the end appends rather than placing the value at Idx: on a row with
                // 2 cells, setting index 5 adds a third cell at index 2.
                if (Idx >= Cols.Count)
                {
                    Cols.Add(value);
                }
                else
                {
                    Cols[Idx] = value;
                }
            }
        }

        public IEnumerator<string> GetEnumerator()
        {
            // Yields the cells in column order, so a row can be walked with foreach.
            return ((IEnumerable<string>)this.Cols).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public class DataSYVITECPage9 : DataImpression
    {        
        public List<SYVITECRow> Lst { get; set; }
        public int NbLigne { get => Lst.Count; }

        public List<List<SYVITECRow>> Arrays
        {
            get => new List<List<SYVITECRow>> { Lst };
        }

        public DataSYVITECPage9()
        {
            Lst = new List<SYVITECRow>();
        }
    }

    public class SYVITECPage9 : JsonElementImpression
    {
        public new DataSYVITECPage9 Data { get { return (DataSYVITECPage9)base.Data; } set { base.Data = value; } }


        public SYVITECPage9()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            Data = new DataSYVITECPage9();
        }

        internal override List<WSection> GeneratePageCode()
        {
            var sstitre1 = "Etat de vos besoins futurs";

            return GeneratePageTableauCode(Data.Arrays, null, 840, "ANALYSE DE VOS CAPITAUX NETS DISPONIBLES APRES REALISATION DE VOS PROJETS", sstitre1, "", "", "", 4, null, 15, false, false, null, null, "SYVITECPage0-entete.docx", null);
        }
    }
}
