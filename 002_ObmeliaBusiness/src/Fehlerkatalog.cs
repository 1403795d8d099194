/*
 * Turns a numeric check result into a German message and a brush name for display. The codes read
 * as digit positions: the ones digit is 1 for an error or 2 for a note in Lehrerstammdaten, the
 * tens digit 1 marks Lehrerkrankheitstage, and the hundreds digit 1 marks Wochenarbeitstage. For
 * example, 112 is a note in the master data with errors in both other areas.
 */
using Obmelia.Data;

namespace Obmelia.Business
{
    public class Fehlerkatalog
    {
        public static string GetFehlermedung(int id)
        {
            // Any code without a case, such as 3 or 210, yields 'undefiniert'. Code 0 yields an
            // empty string, so no text is shown.
            string msg = "undefiniert";
            switch (id)
            {
                case 0:
                    msg = "";
                    break;
                case 1:
                    msg = "Fehler in den Lehrerstammdaten";
                    break;
                case 2:
                    msg = "Warnung in den Lehrerstammdaten";
                    break;
                case 10:
                    msg = "Fehler in den Lehrerkrankheitstagen";
                    break;
                case 100:
                    msg = "Fehler in den Wochenarbeitstagen";
                    break;
                case 11:
                    msg = "Fehler in den Lehrerstammdaten und Lehrerkrankheitstagen";
                    break;
                case 12:
                    msg = "Hinweis in den Lehrerstammdaten und Fehler in den Lehrerkrankheitstagen";
                    break;
                case 101:
                    msg = "Fehler in den Lehrerstammdaten und Wochenarbeitstagen";
                    break;
                case 102:
                    msg = "Hinweis in den Lehrerstammdaten und und Fehler Wochenarbeitstagen";
                    break;
                case 111:
                    msg = "Fehler in den Lehrerstammdaten, Lehrerkrankheitstagen und Wochenarbeitstagen";
                    break;
                case 112:
                    msg = "Hinweis in den Lehrerstammdaten, und Fehler Lehrerkrankheitstagen und Wochenarbeitstagen";
                    break;
                case 110:
                    msg = "Fehler in den Lehrerkrankheitstagen und Wochenarbeitstagen";
                    break;
            }
            return msg;
        }

        public static string GetFehlerfarbe(int id)
        {
            // Unlisted codes fall back to OKBrush, the same as -1 and 0.
            string color = "OKBrush";
            switch (id)
            {
                case -1:
                    color = "OKBrush";
                    break;
                case 0:
                    color = "OKBrush";
                    break;
                case 1:
                    color = "ErrorBrush";
                    break;
                // Only the plain note code 2 gets HinweisBrush. Combined codes such as 12 or 102
                // get ErrorBrush because another area reports an error.
                case 2:
                    color = "HinweisBrush";
                    break;
                case 10:
                    color = "ErrorBrush";
                    break;
                case 100:
                    color = "ErrorBrush";
                    break;
                // 210 has a colour but no message case, so GetFehlermedung returns 'undefiniert'
                // for it.
                case 210:
                    color = "ErrorBrush";
                    break;
                case 11:
                    color = "ErrorBrush";
                    break;
                case 12:
                    color = "ErrorBrush";
                    break;
                case 101:
                    color = "ErrorBrush";
                    break;
                case 102:
                    color = "ErrorBrush";
                    break;
                case 111:
                    color = "ErrorBrush";
                    break;
                case 112:
                    color = "ErrorBrush";
                    break;
                case 110:
                    color = "ErrorBrush";
                    break;
            }
            return color;
        }
    }
}
