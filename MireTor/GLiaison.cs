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
        /// message, a JSON string on success and the Message of a refusal.
        /// </summary>
        public string Send(Guid Token, string FichierSource)
        {
            using (HttpClient client = new HttpClient())
            {
                string json = JsonConvert.SerializeObject(new { Token, TokenApp, CodeApp, IdApp, NomFichier = Path.GetFileName(FichierSource), Fichier = File.ReadAllBytes(FichierSource) });
                HttpResponseMessage reponse = client.PostAsync(UrlApiLanleVo + ImportAPI, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                string corps = reponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = reponse.IsSuccessStatusCode ? JsonConvert.DeserializeObject<string>(corps) : JsonConvert.DeserializeAnonymousType(corps, new { Message = "" }).Message;
            }
            return result;
        }

        /// <summary>
        /// Resultat takes the user's token, or the Message of the API's refusal.
        /// </summary>
        public string GetToken(string LogCabinet, string Login, string Pass)
        {
            using (HttpClient client = new HttpClient())
            {
                string json = JsonConvert.SerializeObject(new { LogCabinet, Login, Pass, TokenApp, CodeApp, IdApp });
                HttpResponseMessage reponse = client.PostAsync(UrlApiLanleVo + ConnexionAPI, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                string corps = reponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = reponse.IsSuccessStatusCode ? JsonConvert.DeserializeObject<string>(corps) : JsonConvert.DeserializeAnonymousType(corps, new { Message = "" }).Message;
            }
            return result;
        }

        public void Connect(Guid Token)
        {
            Process.Start(UrlSiteLanleVo + "/Login/ConnexionToken?token=" + Token);
        }
    }
}
