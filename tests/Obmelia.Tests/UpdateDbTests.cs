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
                Assert.Equal("", UpdateDb.SetSchulnummer(123456));
                Assert.Equal(123456, UpdateDb.GetSchulnummer());
            }
        }

        [Fact]
        public void RunCmdMeldetFehlerDerDatenbank()
        {
            using (new TestDatenbank())
            {
                string error;
                Assert.False(UpdateDb.RunCmd("UPDATE GibtEsNicht SET Wert=1", out error));
                Assert.Contains("GibtEsNicht", error);
            }
        }
    }
}
