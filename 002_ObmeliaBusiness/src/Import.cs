/*
 * Records one Import entry with its Importdatum, an Importtabelle number and a Geprüft flag. The
 * private parameterless constructor makes callers pass all four values.
 */
namespace Obmelia.Business
{
    using System;

    public class Import
    {
        public int Id { get; set; }

        public DateTime Importdatum { get; set; }

        public int Importtabelle { get; set; }

        public bool Geprüft { get; set; }

        private Import()
        {
        }

        public Import(int id, DateTime importdatum, int importtabelle, bool geprüft)
        {
            Id = id;
            Importdatum = importdatum;
            Importtabelle = importtabelle;
            Geprüft = geprüft;
        }
    }
}
