// Stand-in for ZipStorer, the small zip writer the export calls (OBMELIAExport.ExportAll), which
// is not served as a package. It holds only the members the program calls and writes the archive
// with System.IO.Compression.ZipArchive: the archive comment, one entry per AddStream with its
// modification time and comment, and the central directory on Close.
namespace System.IO.Compression
{
    public class ZipStorer
    {
        /// <summary>
        /// Compression method of an entry; the program stores its files uncompressed.
        /// </summary>
        public enum Compression
        {
            Store = 0
        }

        private FileStream datei;
        private ZipArchive archiv;

        /// <summary>
        /// Creates (or overwrites) the zip file and sets its comment.
        /// </summary>
        public static ZipStorer Create(string fileName, string comment)
        {
            ZipStorer zip = new ZipStorer();
            zip.datei = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            zip.archiv = new ZipArchive(zip.datei, ZipArchiveMode.Create);
            zip.archiv.Comment = comment;
            return zip;
        }

        /// <summary>
        /// Adds the rest of the stream, from its current position, as an entry of the archive.
        /// </summary>
        public void AddStream(Compression method, string nameInZip, Stream source, DateTime modTime, string comment)
        {
            ZipArchiveEntry entry = archiv.CreateEntry(nameInZip, CompressionLevel.NoCompression);
            entry.LastWriteTime = modTime;
            entry.Comment = comment;
            using (Stream ziel = entry.Open())
            {
                source.CopyTo(ziel);
            }
        }

        /// <summary>
        /// Writes the central directory and closes the file.
        /// </summary>
        public void Close()
        {
            archiv.Dispose();
            datei.Dispose();
        }
    }
}
