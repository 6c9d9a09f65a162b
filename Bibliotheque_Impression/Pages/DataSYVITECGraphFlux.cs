/*
 * Holds the value rows for the flux chart. Each UnePeriodeValues copies its strings into ValueRow,
 * and SYVITECGraphFlux turns each one into a resultatFlux and then into a chart row. resultatFlux
 * can put a month/year label in front of the values, and periodes keeps a start date and a length.
 */
using Bibliotheque_Impression.Facades;
using System;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;


namespace Bibliotheque_Impression.Pages
{
    public class UnePeriodeValues
    {
        public periodes periodes;

        public List<string> ValueRow { get; set; } = new List<string>();
        /// <summary>
        /// The strings are copied item by item, so later changes to the caller's list do not reach
        /// this row.
        /// </summary>
        public UnePeriodeValues(List<string> StringValues, periodes ps = null)
        {
            this.periodes = ps;
            foreach (var str in StringValues)
            {
                ValueRow.Add(str);
            }
        }
    }

    public class resultatFlux
    {
        public string dateRow { get; set; }
        public List<string> ValueRow { get; set; } = new List<string>();

        public resultatFlux(DateTime? date, List<string> StringValues)
        {

            // A null date, or one whose year is 1200, adds no label and the row holds only the
            // values. March 2030 gives "03/2030" as the first cell, where the slash is the
            // culture's date separator.
            if (date != null && date.Value.Year != 1200)
            {
                DateTime dt = date.Value;
                ValueRow.Add(dt.ToString("MM/yyyy"));
            }
            foreach (var str in StringValues)
            {
                ValueRow.Add(str);
            }
        }
    }

    public class periodes
    {
        public DateTime debut { get; set; }
        public int duree { get; set; }
        public periodes(DateTime? st, int du = 0)
        {
            // st must have a value, since reading Value on a null DateTime? throws
            // InvalidOperationException.
            debut = st.Value;
            duree = du;
        }
    }

    public class DataSYVITECGraphFlux : DataImpression
    {
        public Double LargeurGrapheActif { get; set; }
        public Double HauteurGrapheActif { get; set; }

        public List<UnePeriodeValues> PeriodeValueEntiere { get; set; } = new List<UnePeriodeValues>();

    }

}
