/*
 * Declares the same members as IStatistikManager, except that tagesSumme is an int here instead of
 * a double.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IStatistikManmager
    {
        int Add(int schulnummer, int gruppe, int spalte, int anzahlLehrer, int tagesSumme, int nettoTage, double quote);
        void Delete();
        List<Statistik> FindAll();
    }
}
