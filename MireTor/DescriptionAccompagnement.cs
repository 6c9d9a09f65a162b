/*
 * Plain data holder: an index with a title, nature and description text.
 */
using System;

namespace MireTor
{
    public class DescriptionAccompagnement
    {
        public int Index { get; set; }

        public string Titre { get; set; }
        public string Nature { get; set; }
        public string Description { get; set; }
    }
}
