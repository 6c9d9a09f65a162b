/*
 * One key, index and value entry read from a semicolon-separated line. The literal #13#10 in a
 * value becomes a line break.
 */
using System;

namespace MireTor
{
    public class Pairs
    {
        public String Cle { get; set; }
        public int Index { get; set; }
        public String Valeur { get; set; }

        public Pairs(String Clef, int Idx, String Val)
        {
            Cle = Clef;
            Index = Idx;
            Valeur = Val.Replace("#13#10", Environment.NewLine);
        }
        /// <summary>
        /// A line with fewer than three fields leaves Cle null, so Valid is false. A non-numeric
        /// index throws FormatException.
        /// </summary>
        public Pairs(String Ligne)
        {
            String[] tab = Ligne.Split(';');
            if (tab.Length >= 3)
            {
                Cle = tab[0];
                Index = Convert.ToInt32(tab[1]);
                Valeur = tab[2].Replace("#13#10", Environment.NewLine);
            }
        }

        public Pairs()
        {

        }

        public Boolean Valid
        {
            get
            {
                return String.IsNullOrWhiteSpace(Cle) ? false : true;

            }
        }
    }
}
