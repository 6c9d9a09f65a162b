using System;

namespace MireTor
{
    /// <summary>
    /// Holds the endpoints and application identifiers for the LanleVo API link.
    /// </summary>
    public class GLiaison
    {
        public static string UrlApiLanleVo = "http://localhost:58000";
        public static string UrlSiteLanleVo = "http://localhost:50478";
        public static string ConnexionAPI = "/Login/ConnexionAPI";
        private static readonly Guid TokenApp = new Guid("00000000-0000-0000-0000-000000000000");
        private static readonly Guid CodeApp = new Guid("00000000-0000-0000-0000-000000000000");

        private const int IdApp = 3;
        private string result;
        public string Resultat
        {
            get { return result; }
        }
        /// <summary>
        /// Returns an empty string and leaves Resultat unset.
        /// </summary>
        public string Send(Guid Token, string FichierSource)
        {
            string retour = "";
            return retour;
        }

        /// <summary>
        /// Returns an empty string.
        /// </summary>
        public string GetToken(string LogCabinet, string Login, string Pass)
        {
            string retour = "";
            return retour;
        }

        public void Connect(Guid Token)
        {
        }
    }
}
