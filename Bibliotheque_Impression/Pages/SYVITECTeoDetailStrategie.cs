using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Bibliotheque_Impression.Pages
{
    public class DataSYVITECTeoDetailStrategie : DataImpression
    {
        /// <summary>
        /// Indique les chemins du fichier sauvegardé
        /// </summary>
        public List<string> Fichiers { get; set; } = null;
        public DataSYVITECTeoDetailStrategie() : base()
        {
            Fichiers = new List<string>();
        }
    }
    public class SYVITECTeoDetailStrategie : JsonElementImpression
    {
        /// <summary>
        /// Data du fichier pour les détails de la stratégie
        /// </summary>
        public new DataSYVITECTeoDetailStrategie Data
        {
            get { return (DataSYVITECTeoDetailStrategie)base.Data; }
            set { base.Data = value; }
        }
        public SYVITECTeoDetailStrategie(string CheminFichier = null) : base()
        {
            // The template is inserted as it is, with no merge.
            TypeRemplissage = ETypeRemplissage.none;
            Data = new DataSYVITECTeoDetailStrategie();
            if (CheminFichier != null)
            {
                // The path is split on either separator: "C:\\a\\b.docx" gives template "b.docx"
                // and folder "C:\\a\\"; under Mono, FileInfo.FullName uses forward slashes.
                NomTemplate = CheminFichier.Split('\\', '/').Last();
                TemplatePath = CheminFichier.Substring(0, CheminFichier.Length - NomTemplate.Length);
            }
        }
    }
}
