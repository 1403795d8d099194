/*
 * Copies the OBMELIA.mdb database into the backup folder under a timestamped AS_ name, first
 * pruning older AS_ backups so that at most six remain before the new copy is added.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Obmelia.Ui.Common
{
    public class Sicherung
    {
        public static void DatenbankSichern()
        {
            var sicherungspfad = GlobaleEinstellungen.SicherungsPfad;
            var zuSicherndeDatei = Path.Combine(sicherungspfad, "AS_" + GlobaleEinstellungen.SchulNummer + "_" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + ".mdb");
            var datenbankfile = Path.Combine(GlobaleEinstellungen.DatenbankPfad, "OBMELIA.mdb");

            if (!Directory.Exists(sicherungspfad))
            {
                Directory.CreateDirectory(sicherungspfad);
            }
            try
            {
                var pDI = new DirectoryInfo(sicherungspfad);
                // Files are ordered oldest first by creation time, and the oldest are deleted
                // while more than six exist; e.g. nine files lose three, leaving seven after the
                // copy.
                var pFiles = pDI.GetFileSystemInfos().Where(f => f.Name.StartsWith("AS_")).OrderBy(f => f.CreationTime).ToList();
                var anzahl = pFiles.Count();
                var l = true;
                foreach (var file in pFiles)
                {
                    if (anzahl > 6 & l)
                    {
                        if (file.FullName != zuSicherndeDatei)
                        {
                            File.Delete(file.FullName);
                            anzahl--;
                        }
                    }
                }

                // No copy is made if the database is missing or a backup with the same
                // second-precision name already exists.
                if (File.Exists(datenbankfile) && !File.Exists(zuSicherndeDatei))
                {
                    File.Copy(Path.Combine(GlobaleEinstellungen.DatenbankPfad, "OBMELIA.mdb"), zuSicherndeDatei);
                }
            }
            catch (Exception ex)
            {
                // Errors from pruning or copying are rethrown wrapped; directory creation above
                // runs outside this handler.
                throw new Exception("Es ist ein Fehler beim Sicher der Datenbank aufgetreten.", ex);
            }
        }
    }
}
