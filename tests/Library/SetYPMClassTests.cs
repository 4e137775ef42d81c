using TordaVik;
using Xunit;

namespace tests
{
    public class SetYPMClassTests
    {
        [Fact]
        public void GetABC_gives_one_initial_per_character_and_keeps_letters_and_digits()
        {
            SetYPMClass ypm = new SetYPMClass();
            Assert.Equal("KKKL", ypm.GetABC("可口可乐"));
            Assert.Equal("XBJ500ML", ypm.GetABC("雪碧 酒500ml"));
        }
    }
}
