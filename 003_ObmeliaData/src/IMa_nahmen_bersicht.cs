/*
 * Declares create, update, delete and lookup for Maßnahmenübersicht entries. Each entry holds a
 * teacher id, a done flag, a measure type and a start date.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IMaßnahmenübersichtManager
    {
        int Add(int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb);
        void Delete(int id);
        void Update(int id, int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb);
        Maßnahmenübersicht Find(int maßnahmenübersichtId);
        List<Maßnahmenübersicht> FindAll();
    }
}
