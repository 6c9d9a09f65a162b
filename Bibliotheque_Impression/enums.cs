/*
 * Enumerations for value formatting options, page kinds and page fill modes.
 */
using System;

namespace Bibliotheque_Impression
{
    public enum EFormatAttribute
    {
        SANS,
        Monaitre,
        Monaitre_1,
        Monaitre_2,

        Numeric,
        Numeric_1,
        Numeric_2,

        Pourcent,
        Pourcent_1,
        Pourcent_2,
        Pourcent_3,

        Date,
        Date_Heure,

        Oui_Non,
        Avec_Sans

    }

    public enum ETypePage
    {
        Page,
        Paragraphe,
    }

    /// <summary>
    /// Each fill value is a distinct power of two, so modes can be combined; PublipostageTable |
    /// Graphe gives 5, and none (0) means no bit is set.
    /// </summary>
    [Flags]
    public enum ETypeRemplissage
    {
        none = 0,
        PublipostageTable = 1,
        PublipostageDataSet = 2,
        Graphe = 4,
        Code = 8,
        Publipostage = 16,
        PublipostageMultiTable = 32,
        PageDeGarde = 64
    }
}
