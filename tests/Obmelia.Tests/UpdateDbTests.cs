using Xunit;

namespace Obmelia.Tests
{
    public class UpdateDbTests
    {
        [Fact]
        public void Platzhalter()
        {
            Assert.True(true);
        }
    }
}
