using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Schulformschlüssel aus dem Katalog.
    /// </summary>
    public class SchulformschluesselManager
    {
        private static SchulformschluesselManager _instance;

        private SchulformschluesselManager()
        {

        }

        /// <summary>
        /// Lazy singleton; not synchronised, so two threads could each create an instance.
        /// </summary>
        public static SchulformschluesselManager Instance()
        {
            return _instance ?? (_instance = new SchulformschluesselManager());
        }

        /// <summary>
        /// Rückgabe eines Schulformschlüssels.
        /// </summary>
        /// <param name="schluessel">Schlüssel der Schulform, z.B. SCK005 der Schule.</param>
        /// <returns>Schulformschlüssel oder null, falls kein Ergebnis.</returns>
        public Schulformschluessel GetSchulformschluesselBySchluessel(string schluessel)
        {
            var s = new FactoryManager().GetSchulformschluesselManager().FindBySchluessel(schluessel);
            return s == null ? null : new Schulformschluessel(s.ID, s.SCHLUESSEL, s.SCHULFORM);
        }
    }
}
