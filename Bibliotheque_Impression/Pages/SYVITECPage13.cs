/*
 * Defines two code-built table pages. SYVITECPage13 passes the Arrays of its DataSYVITECPage13 to
 * GeneratePageTableauCode, along with a title, a subtitle on horizons and the text block
 * TexteApresTableau. SYVITECPage14 does the same with the single Rows list of DataSYVITECPage14
 * under a comparison title. Both use the shared header template SYVITECPage0-entete.docx.
 */
using Bibliotheque_Impression.Facades;
using System.Collections.Generic;
using Syncfusion.DocIO.DLS;

namespace Bibliotheque_Impression.Pages
{
    public class SYVITECPage13 : JsonElementImpression
    {
        public new DataSYVITECPage13 Data { get { return (DataSYVITECPage13)base.Data; } set { base.Data = value; } }


        public SYVITECPage13()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "AG2Rpage13.docx";
            Data = new DataSYVITECPage13();
        }

        internal override List<WSection> GeneratePageCode()
        {
            var Titre = "VOTRE PROJET DE VIE EST-IL FINANÇABLE ?";
            var SousTitre = "Horizons considérés : ";
            // The "\n" breaks split the three horizon lines from each other and from the paragraph
            // on surpluses and shortfalls. The spaces around them are part of the string as
            // written.
            var TexteApresTableau = "- Court terme: moins de 4 ans \n - Moyen terme: entre 4 et 8 ans \n - Long terme: plus de 8 ans \n \n Les montants indiqués en vert correspondent à des surplus, en rouge à des manques. Il s’agira d’arbitrer vos avoirs financiers au mieux de vos intérêts afin que chaque période soit assortie d’un montant total net au plus proche d’une valeur nulle. Le surplus éventuel qui constituerait une réserve de sécurité devrait idéalement être placé avec un horizon à long terme, assorti d’un rendement potentiel plus dynamique en contrepartie d’un risque assumé.";

            return GeneratePageTableauCode(Data.Arrays, null, 840, Titre, "", SousTitre, "", TexteApresTableau, 4, null, 15, false, false, null, null, "SYVITECPage0-entete.docx", null);
        }
    }

    public class DataSYVITECPage14 : DataImpression
    {
        public List<SYVITECRow> Rows { get; set; }

        /// <summary>
        /// Wraps Rows as a one-table list, and each read builds a new outer list around the same
        /// Rows.
        /// </summary>
        public List<List<SYVITECRow>> Arrays { get => new List<List<SYVITECRow>> { Rows }; }

        public DataSYVITECPage14()
        {
            // Rows starts empty, so Arrays carries an empty table rather than null on a new
            // object.
            Rows = new List<SYVITECRow>();
        }
    }

    public class SYVITECPage14 : JsonElementImpression
    {
        public new DataSYVITECPage14 Data { get { return (DataSYVITECPage14)base.Data; } set { base.Data = value; } }


        public SYVITECPage14()
        {
            TypeRemplissage = ETypeRemplissage.Code;
            NomTemplate = "AG2Rpage14.docx";
            Data = new DataSYVITECPage14();
        }

        internal override List<WSection> GeneratePageCode()
        {
            var Titre = "Comparaison avant / après conseil";
            return GeneratePageTableauCode(Data.Arrays, null, 840, Titre, "", "", "", "", 4, null, 15, false, false, null, null, "SYVITECPage0-entete.docx", null);
        }

    }

}
