/*
 * Sample data record with names, a birth date and two numbers tagged with format attribute values,
 * plus a page class that marks its fill type as Code.
 */
using System;

namespace Bibliotheque_Impression.Pages
{
    public class DataTestPage : DataImpression
    {
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public DateTime DateNaiss { get; set; }

        [Format(EFormatAttribute.Monaitre_2)]
        public int Monetaire { get; set; }

        [Format(EFormatAttribute.Pourcent)]
        public double Percent { get; set; }
    }

    public class TestPageCode : JsonElementImpression
    {

        public DataTestPage Data { get; set; }

        public TestPageCode():base()
        {
            this.TypeRemplissage = ETypeRemplissage.Code;
            // The record starts with default values, so Data is not null right after construction.
            Data = new DataTestPage();
        }
    }
}
