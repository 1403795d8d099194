/*
 * Handles user passwords: it hashes them with SHA-256 salted by a user string, compares two
 * entries, stores a new hash, records logins, checks a date-based emergency password and rates
 * password strength. GetHash is the shared core. IstKennwortIdentisch, ChangePassword and
 * IsNotfallkennwort all pass their input through it with different salts: "x", the user id, or the
 * empty string. ChangePassword and SetLogonInfo fetch the user through BenutzerManager and swallow
 * any failure while updating it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Obmelia.Business;
using System.Text;

namespace Obmelia.Ui.Common
{
    public class Sicherheit
    {
         /// <summary>
        /// Führt die Konvertierung des SecureStrings in einen String aus.
        /// </summary>
        private static string SecureStringToString(SecureString value)
        {
            var valuePtr = IntPtr.Zero;
            try
            {
                // The SecureString is copied to unmanaged memory so a managed string can be read
                // from it; the finally block zeroes and frees that copy even if reading fails.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }


        /// <summary>
        /// Die Methode liefert den Hash des übergebenen Kennwort-Strings zurück.
        /// Der Salt wird durch einen bestimmten Userstring (user.logon) gebildet. (Hacker-Schutz :))
        /// </summary>
        /// <returns>Hash des Kennworts</returns>
        public static string GetHash(SecureString userInput , string userId)
        {
            var userString = SecureStringToString(userInput);
            var pBuilder = new StringBuilder(1000);

            using (var enc = SHA256.Create())
            {
                Encoding encoding = Encoding.UTF8;
                // The salt is appended after the password, so GetHash(pw, "u1") hashes the UTF-8
                // bytes of pw + "u1"; the result is 64 lowercase hex characters, two per SHA-256
                // byte.
                var str = userString + userId;
                // Abrufen der Hashcodebytes
                var pHashByte = enc.ComputeHash(encoding.GetBytes(str));

                // Jedes Byte des gehashten Werts wird in einen hexadezimale Zeichenreihe konvertiert.
                foreach (var t in pHashByte)
                {
                    pBuilder.Append(t.ToString("x2"));
                }
            }
            return pBuilder.ToString();
        }

        public static bool IstKennwortIdentisch(SecureString kennwort, SecureString kennwortConfirm)
        {
            // Both inputs get the same salt, so equal passwords give equal hashes and the plain
            // texts are never compared directly.
            if (GetHash(kennwort, "x") == GetHash(kennwortConfirm, "x"))
            {
                return true;
            }
            return false;
        }

        private static SecureString StringToSecureString(String kennwort)
        {
            var ss = new SecureString();
            try
            {
                // A null kennwort throws inside the try and is swallowed, returning an empty
                // SecureString.
                for (var i = 0; i < kennwort.Length; i++)
                {
                 
                    var c = Convert.ToChar(kennwort.Substring(i,1));
                    ss.AppendChar(c);
                }
            }
            catch (Exception)
            {
            }
            return ss;
        }

        public static bool ChangePassword(string benutzerkennung, SecureString kennwort, out string kennwortNeu)
        {
            kennwortNeu = "";
            var pReturn = false;
            var pBenutzerManager = new BenutzerManager();
            // The lookup sits outside the try, so its exceptions reach the caller; a failure after
            // it returns false with kennwortNeu still empty.
            var benutzer = pBenutzerManager.GetBenutzerKennung(benutzerkennung);
            try
            {
                // Hashen das Kennwort
                var hash = GetHash(kennwort, benutzerkennung);

                // Kennwort im Benutzerobjekt ersetzen.
                benutzer.Kennwort = hash;
                // Storing the new hash also clears the must-change flag.
                benutzer.MussAendernPWD = false;
                // Benutzerobjekt aktualisieren.
                pBenutzerManager.UpdateBenutzer(benutzer);
                kennwortNeu = hash;
                pReturn = true;
            }
            catch (Exception )
            {
            }
            return pReturn;
        }

        public static void SetLogonInfo(string benutzerkennung, int anzahhlAnmeldungen)
        {
            var pBenutzerManager = new BenutzerManager();
            var benutzer = pBenutzerManager.GetBenutzerKennung(benutzerkennung);
            try
            {
                benutzer.AnzahlAnmeldungen = anzahhlAnmeldungen;
                benutzer.LetztesLogin = DateTime.Now;
                // Every recorded login clears the must-change flag as well, and errors are
                // swallowed.
                benutzer.MussAendernPWD = false;
                pBenutzerManager.UpdateBenutzer(benutzer);
            }
            catch (Exception)
            {
            }
        }

        public static bool IsNotfallkennwort(int schulnummer,String kennwort)
        {
            var sNotfallkennwort = "";
            var heute = DateTime.Today;

            var x = schulnummer;
            // Month and day form one number, e.g. 5 March gives 305.
            var y = (heute.Month * 100) + heute.Day;
            var z = x + y + 234567;

            var bausteine = "AB1K3T7P5L";

            var z1 = z.ToString();

            // The digits of z are read from last to first, and each digit d picks the character at
            // index d of bausteine, so the result has as many characters as z has digits.
            for (var i = z1.Length ; i > 0; i--)
            {
                var tmp = Convert.ToInt32( z1.Substring( i -1 , 1));
                sNotfallkennwort += bausteine.Substring( tmp , 1 );
            }  

            // The generated text is hashed with an empty salt, so kennwort must already be a hash;
            // the comparison is ordinal and case-sensitive.
            return String.Compare(GetHash(StringToSecureString(sNotfallkennwort), ""), kennwort, StringComparison.Ordinal) == 0;
        }


        public static bool IsSecurePassword(string password)
        {
            var istsicher = 0;
            var minimumLength = 8;
            var haszahlen = "0123456789";
            var haslowCharacters = "abcdefghijklmnopqrstuvwxyzäöüß";
            var hasupperCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÜ";

            var haszahl = false;
            var haslow = false;
            var hasupper = false;
            var hassonder = false;
            // Each character lands in exactly one class; anything that is not a digit or a listed
            // letter, such as a space, counts as special.
            for (var i = 0; i < password.Length; i++)
            {
                var zeichen = password.Substring(i,1);

                if (haszahlen.Contains(zeichen))
                {
                    haszahl = true;
                }
                else if (haslowCharacters.Contains(zeichen))
                {
                    haslow = true;
                }
                else if (hasupperCharacters.Contains(zeichen))
                {
                    hasupper = true;
                }
                else
                {
                    hassonder = true;
                }
            }
            if (haszahl)
            {
                istsicher++;
            }
            if (hasupper)
            {
                istsicher++;
            }
            if (haslow)
            {
                istsicher++;
            }
            if (hassonder)
            {
                istsicher++;
            }

            // At least two classes and eight characters are needed: "abcdefg1" passes, "abcdefgh"
            // fails with one class, and "aB1!" fails on length.
            if (istsicher > 1 && password.Length >= minimumLength)
            {
                return true;
            }
            return false;
        }
    }
}
