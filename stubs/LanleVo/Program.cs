// Stand-in for the LanleVo API and site, which are not served here: a plain HttpListener that
// signs in the accounts of comptes.json, keeps the tokens it gives in memory, keeps the imported
// files in imports/ and shows the account of a token.
// Start: mono LanleVo.exe [address of the API] [address of the site]
// (by default http://localhost:58000/ and http://localhost:50478/, GLiaison's addresses).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanleVo
{
    public class Compte
    {
        public string LogCabinet { get; set; }
        public string Login { get; set; }
        public string Pass { get; set; }
        public string Nom { get; set; }
    }

    public static class Program
    {
        private static readonly Dictionary<Guid, Compte> Jetons = new Dictionary<Guid, Compte>();

        public static void Main(string[] args)
        {
            string dossier = AppDomain.CurrentDomain.BaseDirectory;
            var comptes = JsonConvert.DeserializeObject<List<Compte>>(File.ReadAllText(Path.Combine(dossier, "comptes.json")));
            var ecoute = new HttpListener();
            ecoute.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:58000/");
            ecoute.Prefixes.Add(args.Length > 1 ? args[1] : "http://localhost:50478/");
            ecoute.Start();
            Console.WriteLine("LanleVo à l'écoute");
            while (true)
            {
                var contexte = ecoute.GetContext();
                int statut = 200;
                string reponse;
                string chemin = contexte.Request.Url.AbsolutePath;
                try
                {
                    JObject demande = contexte.Request.HttpMethod == "POST" ? JObject.Parse(new StreamReader(contexte.Request.InputStream, Encoding.UTF8).ReadToEnd()) : null;
                    if (chemin == "/Login/ConnexionAPI" && demande != null)
                    {
                        var compte = comptes.FirstOrDefault(c => c.LogCabinet == (string)demande["LogCabinet"] && c.Login == (string)demande["Login"] && c.Pass == (string)demande["Pass"]);
                        if (compte == null)
                            throw new UnauthorizedAccessException("Identifiants refusés pour " + (string)demande["Login"]);
                        var jeton = Guid.NewGuid();
                        Jetons[jeton] = compte;
                        reponse = JsonConvert.SerializeObject(jeton.ToString());
                    }
                    else if (chemin == "/Import/ImportAPI" && demande != null)
                    {
                        if (!Jetons.ContainsKey((Guid)demande["Token"]))
                            throw new UnauthorizedAccessException("Jeton inconnu : " + (string)demande["Token"]);
                        string nom = Path.GetFileName((string)demande["NomFichier"]);
                        byte[] contenu = (byte[])demande["Fichier"];
                        Directory.CreateDirectory(Path.Combine(dossier, "imports"));
                        File.WriteAllBytes(Path.Combine(dossier, "imports", nom), contenu);
                        int lignes = Encoding.UTF8.GetString(contenu).Split('\n').Count(l => l.Trim() != "");
                        reponse = JsonConvert.SerializeObject("Fichier " + nom + " importé : " + lignes + " lignes");
                    }
                    else if (chemin == "/Login/ConnexionToken")
                    {
                        Guid jeton;
                        Compte compte = null;
                        bool connu = Guid.TryParse(contexte.Request.QueryString["token"], out jeton) && Jetons.TryGetValue(jeton, out compte);
                        reponse = "<html><body><p>" + WebUtility.HtmlEncode(connu ? "Connecté : " + compte.Nom + " (" + compte.LogCabinet + ")" : "Jeton inconnu") + "</p></body></html>";
                        statut = connu ? 200 : 401;
                    }
                    else
                    {
                        statut = 404;
                        reponse = JsonConvert.SerializeObject(new { Message = "Adresse inconnue : " + chemin });
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    statut = 401;
                    reponse = JsonConvert.SerializeObject(new { Message = ex.Message });
                }
                catch (Exception ex)
                {
                    statut = 400;
                    reponse = JsonConvert.SerializeObject(new { Message = ex.Message });
                }
                byte[] octets = Encoding.UTF8.GetBytes(reponse);
                contexte.Response.StatusCode = statut;
                contexte.Response.ContentType = chemin == "/Login/ConnexionToken" ? "text/html; charset=utf-8" : "application/json; charset=utf-8";
                contexte.Response.OutputStream.Write(octets, 0, octets.Length);
                contexte.Response.Close();
            }
        }
    }
}
