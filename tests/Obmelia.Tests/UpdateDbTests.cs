/*
 * Checks the static helpers of UpdateDb against a fresh template copy per test: the stored
 * database version, writing and reading the school number, the holiday calendar lookup, and how
 * SQL commands report errors.
 */
using Obmelia.Data.DBManager;
using Xunit;

namespace Obmelia.Tests
{
    [Collection("Datenbank")]
    public class UpdateDbTests
    {
        [Fact]
        public void VorlageHatDbVersion24()
        {
            using (new TestDatenbank())
            {
                Assert.Equal(2.4, UpdateDb.GetDbVersion());
            }
        }

        [Fact]
        public void SchulnummerWirdGeschriebenUndGelesen()
        {
            using (new TestDatenbank())
            {
                // SetSchulnummer returns text, and the test expects none for a valid number; the
                // value then reads back.
                Assert.Equal("", UpdateDb.SetSchulnummer(123456));
                Assert.Equal(123456, UpdateDb.GetSchulnummer());
            }
        }

        [Theory]
        [InlineData("2026-10-03 00:00:00", true)]
        [InlineData("2026-10-20 00:00:00", false)]
        public void IstDatumInFerienkalenderNurBeiEintaegigemEintrag(string datum, bool erwartet)
        {
            using (new TestDatenbank())
            {
                // The date is passed as text in "yyyy-MM-dd HH:mm:ss" form. In the template, 3 Oct
                // 2026 is found and 20 Oct 2026 is not.
                Assert.Equal(erwartet, UpdateDb.IstDatumInFerienkalender(datum));
            }
        }

        [Fact]
        public void RunCmdMeldetFehlerDerDatenbank()
        {
            using (new TestDatenbank())
            {
                string error;
                // A command on a table that does not exist returns false, and the database message
                // naming that table goes into error.
                Assert.False(UpdateDb.RunCmd("UPDATE GibtEsNicht SET Wert=1", out error));
                Assert.Contains("GibtEsNicht", error);
            }
        }
    }
}
