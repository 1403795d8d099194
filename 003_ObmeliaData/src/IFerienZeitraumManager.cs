/*
 * Declares create, update, delete and listing for FerienZeitRaum entries, plus a query by date
 * range.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IFerienZeitraumManager
    {
        int Add(int schulnummer, DateTime beginn, DateTime ende, int freizeitArt, int iD_Tabs, string beschreibung);
        /// <summary>
        /// Unlike most Update members here, this one returns an int.
        /// </summary>
        int Update(int id, int schulnummer, DateTime beginn, DateTime ende, int freizeitArt, int iD_Tabs, string beschreibung);
        void Delete(int id);
        List<FerienZeitRaum> FindAll();
        List<FerienZeitRaum> FindByZeitraum(DateTime beginn, DateTime ende);
    }
}
