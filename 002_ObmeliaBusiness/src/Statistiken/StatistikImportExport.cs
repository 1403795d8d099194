namespace Obmelia.Business.Statistiken
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    /// <summary>
    /// Hybrid file encryption. Each file gets a new AES key and IV, which are wrapped with the
    /// embedded RSA public key. Only the holder of the matching private key can recover them.
    /// </summary>
    internal class Cipher
    {
        /// <summary>
        /// Der (in Quellcode) eingebettete öffentliche RSA-Schlüssel, welcher zur Erstellung der symmetrischen
        /// Ver-/Entschlüsselungsparameter für die Exportdateien verwendet wird. Die Entschlüsselung erfolgt dann aber
        /// mit dem privaten (und unbekannten) Schlüssel des Empfängers.
        /// </summary>
        private const string RsaKeyForEncryption = "<RSAKeyValue><Modulus>qqbubgepmB91rd5D7fwjbKxcrb" +
                                                   "XWpdFCE9N9h4bC/cG7czhQ3XYrwUOUk3W7U+grGDo2c1" +
                                                   "opjpq3kB0BNPREpfDP8DmxDyxC9H5ANWFtyxqxYJzw" +
                                                   "DP26CtlQ5uVc1YHurukh6QHwrtZhzBjmLtuTlu3Ea2" +
                                                   "lbVSTpVrJy1gzOikU=</Modulus><Exponent>AQAB" +
                                                   "</Exponent></RSAKeyValue>";

        #region Encryption
        /// <summary>
        /// Erstellt einen RSA-Krypto-Provider mit Schlüssel zur Verschlüsselung.
        /// </summary>
        /// <returns>Der genutzte RSA-Verschlüsselungsanbeiter.</returns>
        private static System.Security.Cryptography.RSACryptoServiceProvider CreateCipherForEncryption() {
            var result = new System.Security.Cryptography.RSACryptoServiceProvider();
            // Only public parameters are loaded, so this provider can encrypt but not decrypt.
            result.FromXmlString(RsaKeyForEncryption);
            return result;
        }

        /// <summary>
        /// Output layout: the RSA-encrypted 48-byte key/IV block comes first, and the AES
        /// ciphertext starts at byte 128. A reader must split the file at the same offset and use
        /// ANSIX923 padding.
        /// </summary>
        public static void EncryptFile(string inputFilename, string outputFilename)
	{
	    // Both streams are released when the method ends, also when a step below throws.
	    using FileStream inputStream = new FileStream(inputFilename, FileMode.Open, FileAccess.Read);
	    using FileStream outputStream = new FileStream(outputFilename, FileMode.Create, FileAccess.Write);

		// Das Schlüssel und das Einmalspeisefeld für die symmetrische Verschlüsselung erstellen.
	    byte[] key, iv;
		// A new key is made on every call, so two exports of the same data never share a key.
		GetKeysForEncryption(out key, out iv);

	    // The default AES key size is 256 bits, which gives the 32-byte key that ConnectKeys
	    // copies.
	    System.Security.Cryptography.SymmetricAlgorithm symCipher =
	        new System.Security.Cryptography.AesCryptoServiceProvider {
	            Padding = System.Security.Cryptography.PaddingMode.ANSIX923, Key = key, IV = iv
	        };

		// Die symmetrischen Parameter am Kopf der Ausgabedatei ablegen
		byte[] encryptedCipher = EncryptCipherArray(ConnectKeys(symCipher.Key, symCipher.IV));
	    // The RSA output is as long as the modulus. The ciphertext offset of 128 below assumes a
	    // 1024-bit key. With another key size this offset has to change too.
	    outputStream.Write(encryptedCipher,0, encryptedCipher.Length);

		// An diesen Punkt nun die verschlüsselten Daten anhängen.
	    outputStream.Seek(128, SeekOrigin.Begin);
	    // The encryptor writes straight into outputStream, after the header.
	    System.Security.Cryptography.ICryptoTransform transform = symCipher.CreateEncryptor();
	    System.Security.Cryptography.CryptoStream uses =
	        new System.Security.Cryptography.CryptoStream(outputStream, transform,
	                                                       System.Security.Cryptography.CryptoStreamMode.Write);

		// Verschlüsseln als Block der Größe der Eingabedatei.
	    byte[] buffer = new byte[inputStream.Length];
	    // The whole input file is held in memory, so its length must fit in a single byte array.
	    inputStream.Read(buffer, 0, buffer.Length);

	    uses.Write(buffer, 0, buffer.Length);
	    // This pads and writes the last block. Without it, the final partial block would be
	    // missing from the file.
	    uses.FlushFinalBlock();

	    outputStream.Close();
	    inputStream.Close();
	}
        #endregion

        /* An dieser Stelle erfolgen ein paar Umwandlungsmethoden zur Strukturierung des Codes. */

        /// <summary>
        /// Konvertiert ein Byte-Array für die Verschlüsselung in ein eigenes Verschlüsselungsarray.
        /// </summary>
        /// <param name="data">Die Daten, welche verschlüsselt werden sollen.</param>
        /// <returns>Die verschlüsselten Daten.</returns>
        private static byte[] EncryptCipherArray(byte[] data) {
            // false selects PKCS#1 v1.5 padding instead of OAEP. The 48 input bytes fit within its
            // limit for a 1024-bit key, which is 128 − 11 = 117 bytes.
            return CreateCipherForEncryption().Encrypt(data, false);
        }

        /// <summary>
        /// Schlüssel und Initialisierungsvektor eines neu erstellten
        /// Verschlüsselungsalgorithmusobjektes auslesen, um sie zu verschlüsseln.
        /// </summary>
        /// <param name="key">Der auszulesende Verschlüsselungsschlüssel.</param>
        /// <param name="iv">Der auszulesende Verschlüsselungsinitialisierungswert.</param>
        private static void GetKeysForEncryption(out byte[] key, out byte[] iv) {
            System.Security.Cryptography.SymmetricAlgorithm symCipher;
                // The constructor already creates a random IV. GenerateKey replaces the key with a
                // new random one.
                symCipher = new System.Security.Cryptography.AesCryptoServiceProvider();
                symCipher.GenerateKey();

            key = symCipher.Key;
            iv = symCipher.IV;
        }

        /// <summary>
        /// Erstellt aus einem Schlüssel- und einem Initialisierungswertearray ein
        ///  Gesamtarray.
        /// </summary>
        /// <param name="key">32 Byte, welche den Schlüssel darstellen.</param>
        /// <param name="iv">Die 16 Byte des Initialisierungswerts.</param>
        /// <returns>48 Byte Schlüssel- und Initialisierungswert untereinander
        /// angehängt.</returns>
        private static byte[] ConnectKeys(byte[] key, byte[] iv) {
            // Layout: bytes 0–31 hold the key and bytes 32–47 hold the IV. A key shorter than 32
            // bytes makes Array.Copy throw.
            var bytes = new byte[48];
            Array.Copy(key, bytes, 32);
            Array.Copy(iv, 0, bytes, 32, 16);
            return bytes;
        }
    }

    /// <summary>
    /// Builds the XML delivery for the state office and writes it only in encrypted form.
    /// </summary>
    public class StatistikImportExport
    {
        /// <summary>
        /// Diese Funktion erstellt die Exportdatei für die Landestelle.
        /// Als Ergebnis wird im Erfolgsfall der Pfad zur Exportdatei
        /// geliefert, sonst <c>String.Empty</c>.
        /// </summary>
        /// <param name="dokumentpfad"></param>
        /// <param name="programmpfad"></param>
        /// <param name="schulnummer"></param>
        /// <param name="schulauflösung"></param>
        /// <param name="probeerhebung"></param>
        /// <returns></returns>
        public static string StatistikVerschlüsselnUndSenden(
            string dokumentpfad,
            string programmpfad,
            int schulnummer,
            // ReSharper disable once UnusedParameter.Global
            bool schulauflösung,
            // ReSharper disable once UnusedParameter.Global
            bool probeerhebung)
        {
            string encPath;

            try {
                string path = Path.Combine(dokumentpfad, "Ausgang");
                // File.Exists is false for a folder, so CreateDirectory runs each time. It leaves
                // an existing folder untouched.
                if (!File.Exists(path))
                    Directory.CreateDirectory(path);

                var plainPath = Path.Combine(path, "Lieferung.plain");
                var orgPath = String.Format(
                    "_OBMELIALieferung_" + "{0:ddMMyyyy}" + ".enc",
                    DateTime.Now
                    );
                // The name is the school number, then _OBMELIALieferung_, then the date as
                // ddMMyyyy, then .enc. A second export on the same day overwrites the first,
                // because the file is opened with FileMode.Create.
                encPath = Path.Combine(path, schulnummer + orgPath);

                try {
                    SaveToFile(plainPath, schulnummer);
                    Cipher.EncryptFile(plainPath, encPath);
                }
                catch (Exception) {
                    // A failed build or encryption is reported as an empty path. The plain file is
                    // still deleted below.
                    encPath = string.Empty;
                }

                // The unencrypted XML is removed so that only the .enc file stays in Ausgang.
                File.Delete(plainPath);
            }

            catch (Exception) {
                // Any failure, including folder creation or deletion, ends in String.Empty. The
                // method never throws.
                encPath = string.Empty;
            }

            return encPath;
        }

        /// <summary>
        /// Exportiert die Statistiktabelle, den Gruppenkatalog, Spaltenkatalog und die
        /// Grunddaten wie Erhebungszeitraum in ein XML-Format.
        /// </summary>
        /// <param name="exportDatei">Voller Pfad der zu exportierenden Datei.</param>
        /// <param name="schulnummer">Schulnummer der aktuellen Schule.</param>
        private static void SaveToFile(string exportDatei, int schulnummer)
        {
            // The assembly version and the survey dates go into the Version element. XAttribute
            // writes the DateTime values in XML dateTime format.
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Metadaten sammeln
            var xmlVersion = new XElement(
                "Version",
                new XAttribute("V", version),
		        new XAttribute("Begin", SummentabellenErstellung.GetErhebungszeitraumBeginn()),
                new XAttribute("Ende", SummentabellenErstellung.GetErhebungszeitraumEnde()),
                new XAttribute("Erstellt", SummentabellenErstellung.GetStichtag()),
                new XAttribute("Schulnummer", schulnummer.ToString())
                );

            // XML-Knoten für die Gruppen erstellen
            var gruppenManager = new StatistikGruppeManager();
            var gruppen = new XElement(
                "Gruppen",
                from g in gruppenManager.StatistikGruppenList
                select new XElement("Gruppe", new XAttribute("id", g.ID),
                                    new XElement("Bezeichnung", g.Bezeichnung))
                );

            // XML-Knoten für die Spalten erstellen
            var spaltenManager = new StatistikSpalteManager();
            var spalten = new XElement(
                "Spalten",
                from s in spaltenManager.StatistikSpaltenList
                select new XElement(
                    "Spalte",
                    new XAttribute("id", s.ID),
                    new XElement("Bezeichnung", s.Bezeichnung))
                );

            // XML-Knoten für die Statistikwerte erstellen

            var statistikManager = new StatistikManager();
            // Each statistic row becomes a Gruppe element whose id is the group index. Under Werte
            // it holds the column number and the four values.
            var werte = new XElement(
                "Werte",
                from st in statistikManager.StatistikList
                select new XElement(
                    "Gruppe",
                    new XAttribute("id", st.Gruppe),
                    new XElement("Spalte", st.Spalte),
                    new XElement("AnzahlLehrer", st.AnzahlLehrer),
                    new XElement("Tagessumme", st.TagesSumme),
                    new XElement("NettoTage", st.NettoTage),
                    new XElement("Quote", st.Quote))
                );

            // Datei schreiben
            var xml = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("Statistik", xmlVersion, gruppen, spalten, werte)
                );
            xml.Save(exportDatei);
        }
    }
}
