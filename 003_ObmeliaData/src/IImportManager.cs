/*
 * Declares update, delete and lookup for Import records; no member creates one.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IImportManager
    {
        void Update(int id, DateTime importdatum, int importtabelle, bool geprüft);
        void Delete(int id);
        Import Find(int id);
        List<Import> FindAll();
    }
}
