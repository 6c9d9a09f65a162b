using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;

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
        public static string ImportAPI = "/Import/ImportAPI";
        private static readonly Guid TokenApp = new Guid("00000000-0000-0000-0000-000000000000");
        private static readonly Guid CodeApp = new Guid("00000000-0000-0000-0000-000000000000");

        private const int IdApp = 3;
        private string result;
        public string Resultat
        {
            get { return result; }
        }
        /// <summary>
        /// Sends the file's content and name to the import route; Resultat takes the API's
        /// message.
        /// </summary>
        public string Send(Guid Token, string FichierSource)
        {
            result = Poster(UrlApiLanleVo + ImportAPI, new { Token, TokenApp, CodeApp, IdApp, NomFichier = Path.GetFileName(FichierSource), Fichier = File.ReadAllBytes(FichierSource) });
            return result;
        }

        /// <summary>
        /// Resultat takes the user's token, or the API's message when the login is refused.
        /// </summary>
        public string GetToken(string LogCabinet, string Login, string Pass)
        {
            result = Poster(UrlApiLanleVo + ConnexionAPI, new { LogCabinet, Login, Pass, TokenApp, CodeApp, IdApp });
            return result;
        }

        public void Connect(Guid Token)
        {
            Process.Start(UrlSiteLanleVo + "/Login/ConnexionToken?token=" + Token);
        }

        /// <summary>
        /// A success answers the value as a JSON string, a refusal a JSON object with a Message.
        /// </summary>
        private static string Poster(string url, object donnees)
        {
            using (var client = new HttpClient())
            {
                var reponse = client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(donnees), Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                string corps = reponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                return reponse.IsSuccessStatusCode ? JsonConvert.DeserializeObject<string>(corps) : JsonConvert.DeserializeAnonymousType(corps, new { Message = "" }).Message;
            }
        }
    }
}
