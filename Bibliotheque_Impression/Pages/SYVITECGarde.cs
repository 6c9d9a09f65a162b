/*
 * Fills the cover page SYVITECGarde.docx by mail merge from one DocumentImp. InitialiseData turns
 * its properties into key/value pairs through the inherited GetKeyValuePairs. Data here is this
 * class's own property, not a cast of base.Data as on the other pages, so InitialiseData reads the
 * DataSYVITECGarde built in the constructor unless Data is reassigned.
 */
using Bibliotheque_Impression.Facades;
using System;
using System.Collections.Generic;

namespace Bibliotheque_Impression.Pages
{
    public class DocumentImp
    {
        public string TypeDossier { get; set; }

        public string TitreDossier { get; set; }

        public DateTime DateSituation { get; set; }

        /// <summary>
        /// Defaults to the moment the object is built, so the print date has a value even if the
        /// caller never sets it.
        /// </summary>
        public DateTime DateImpression { get; set; } = DateTime.Now;

        public string AttacheUtilisateur { get; set; }

        public string NomUtilisateur { get; set; }

        public string NomCabinet { get; set; }
        
        public string FonctionUtilsateur { get; set; }

        public string TelUtilisateur { get; set; }

        public string MailUtilisateur { get; set; }

        public string TelCabinet { get; set; }

        public string AdresseCabinet { get; set; }

        public string SiteCabinet { get; set; }

    }
    public class DataSYVITECGarde : DataImpression
    {
        public DocumentImp Document { get; set; }

        public DataSYVITECGarde()
        {
            Document = new DocumentImp();
        }
    }

    public class SYVITECGarde : JsonElementImpression
    {
        public DataSYVITECGarde Data { get; set; }

        public SYVITECGarde()
        {
            // The bitwise OR sets both the code fill and the mail-merge fill for this page.
            TypeRemplissage = ETypeRemplissage.Code | ETypeRemplissage.Publipostage;
            NomTemplate = "SYVITECGarde.docx";
            Data = new DataSYVITECGarde();
        }

        internal override List<KeyValuePair<string, string>> InitialiseData()
        {
            return GetKeyValuePairs(Data.Document);
        }
    }
}
