/*
 * Holds the rows of a printed table page and also offers them as a list of tables holding just
 * that one table.
 */
using System.Collections.Generic;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECPage13 : DataImpression
    {
        #region Propriétés
        /// <summary>
        /// Lignes avec les titre/problématique/solution du client
        /// </summary>

        public List<SYVITECRow> Rows { get; set; }

        #endregion

        #region Autres
        /// <summary>
        /// Builds a new one-element list on every read, and its single entry is Rows itself, not a
        /// copy.
        /// </summary>
        public List<List<SYVITECRow>> Arrays { get => new List<List<SYVITECRow>>() { Rows }; }

        public DataSYVITECPage13() : base()
        {
            Rows = new List<SYVITECRow>();
        }

        #endregion
    }
}
