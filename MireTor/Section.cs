/*
 * Groups Pairs under a label and reads typed values from them by key and index. Every getter trims
 * and uppercases the key but compares it with Cle as stored, so only upper-case keys can match. A
 * missing entry gives a default value instead of an error.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MireTor
{
    public class Section
    {
        public String Libelle { get; set; }
        public List<Pairs> Pairs { get; set; }

        public Section()
        {
            this.Pairs = new List<Pairs>();
        }
        public Section(String Lib)
        {
            this.Pairs = new List<Pairs>();
            this.Libelle = Lib;
        }

        public int GetInt(String key, int index = 0)
        {
            // SingleOrDefault throws InvalidOperationException when two pairs share the same key
            // and index. A blank value counts as 0, and text such as "1.5" throws FormatException.
            var ret = Pairs.SingleOrDefault(w => w.Cle == key.Trim().ToUpper() && w.Index == index);
            if (ret != null)
            { return Convert.ToInt32(ret.Valeur.Trim() == "" ? "0" : ret.Valeur.Trim()); }
            return 0; 
        }
        public double GetDouble(String key, int index = 0)
        {
            var ret = Pairs.SingleOrDefault(w => w.Cle == key.Trim().ToUpper() && w.Index == index);
            // Conversion follows the current culture, so the accepted decimal separator depends on
            // the machine's settings.
            if (ret != null)
            { return Convert.ToDouble(ret.Valeur.Trim() == "" ? "0" : ret.Valeur.Trim()); }
            return 0; 
        }
        public String GetString(String key, int index = 0)
        {
            String retour = "";
            var ret = Pairs.SingleOrDefault(w => w.Cle == key.Trim().ToUpper() && w.Index == index);
            if (ret != null)
            { retour = ret.Valeur.Trim().Replace("#13#10", Environment.NewLine); }
            // The surrounding single quotes are stripped only when something lies between them:
            // "'abc'" becomes "abc", while "''" is returned unchanged.
            if ( retour.Length > 2 && retour.First() == '\'' && retour.Last() == '\'')
            {
                retour = retour.Substring(1, retour.Length - 2);
            }
            return retour;
        }
        public DateTime GetDate(String key, int index = 0)
        {
            var ret = Pairs.SingleOrDefault(w => w.Cle == key.Trim().ToUpper() && w.Index == index);
            if (ret != null)
            {
                DateTime dt;
                if(DateTime.TryParse(ret.Valeur.Trim(), out dt))
                { return dt; }
            }

            // A missing or unparseable value returns DateTime.MinValue instead of throwing.
            return new DateTime();
        }
        internal string GetBoolToString(string key, int index = 0)
        {
            var ret = Pairs.SingleOrDefault(w => w.Cle == key.Trim().ToUpper() && w.Index == index);
            if (ret != null)
            {
                if (String.IsNullOrWhiteSpace(ret.Valeur))
                {
                    return "";
                }
                else
                {

                    // The value is not trimmed here: "0" gives "Oui ", "3" gives "Oui (3)", and a
                    // blank or missing value gives an empty string.
                    if (ret.Valeur == "0")
                    {
                        return "Oui ";
                    }
                    return "Oui (" + ret.Valeur + ")";

                }

            }
            return "";
        }

        internal Boolean GetBool(string key, int index = 0)
        {
            var ret = Pairs.SingleOrDefault(w => w.Cle == key.Trim().ToUpper() && w.Index == index);
            if (ret != null)
            {
                if (String.IsNullOrWhiteSpace(ret.Valeur))
                {
                    return false;
                }
                else
                {
                    // Only "oui", in any letter case and with surrounding spaces allowed, is true;
                    // any other text is false.
                    if (ret.Valeur.Trim().ToUpper() == "OUI")
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
            return false;
        }
    }
}
