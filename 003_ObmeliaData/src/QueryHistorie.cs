using System;

namespace Obmelia.Data
{
    /// <summary>
    /// One row of the change-history query, with the user's id and names joined in.
    /// </summary>
    public class QueryHistorie
    {
        /// <summary>
        /// Connection string of the database that the history query and UpdateDb open.
        /// </summary>
        public static string Connection { get; set; }

        public int Id { get; set; }

        public string User { get; set; }

        public DateTime Datum { get; set; }

        public string AlterWert { get; set; }

        public string NeuerWert { get; set; }

        public int Aktion { get; set; }

        public string AktionText { get; set; }

        public string Nachname { get; set; }

        public string Vorname { get; set; }
    }
}
