/*
 * Measures labelled durations and appends them to a process-wide static list; starting a new
 * timing first closes any one still running.
 */
using System;
using System.Collections.Generic;


namespace Bibliotheque_Impression
{
    public static class TimeWatcher
    {
        private static DateTime? Debut;
        private static string CurrentLibelle;
        public static List<Tuple<TimeSpan, string>> LstResult = new List<Tuple<TimeSpan, string>>();


        public static void Start(string libelle)
        {
            if (Debut != null)
            {
                Stop();
            }
            CurrentLibelle = libelle;
            Debut = DateTime.Now;
        }

        public static void Stop()
        {
            // Stop needs a prior Start, since Debut.Value throws InvalidOperationException when no
            // timing is running.
            LstResult.Add(new Tuple<TimeSpan, string>(DateTime.Now - Debut.Value, CurrentLibelle));
            CurrentLibelle = null;
            Debut = null;
        }
    }
}
