using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Liest und löscht die Einträge, die das Importprogramm je importierter Tabelle hinterlässt.
    /// </summary>
    public class ImportManager
    {
        /// <summary>
        /// Liste aller Importe.
        /// </summary>
        public List<Import> ImportList
        {
            get
            {
                var importList = new List<Import>();
                foreach (var i in new FactoryManager().GetImportManager().FindAll())
                {
                    importList.Add(new Import(i.Id, i.Importdatum, i.Importtabelle, i.Geprüft));
                }
                return importList;
            }
        }

        public void DeleteImport(int id)
        {
            new FactoryManager().GetImportManager().Delete(id);
        }
    }
}
