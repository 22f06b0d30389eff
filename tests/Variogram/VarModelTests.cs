using vargramGUI;
using Xunit;

namespace Tests.Variogram
{
    public class VarModelTests
    {
        [Fact]
        public void SphereBelowAndAtRange()
        {
            CSphereModel model = new CSphereModel(2, 10, 1, 0);
            Assert.Equal(1.375, model.CalcValue3(5), 10);
            Assert.Equal(2, model.CalcValue3(10), 10);
        }
    }
}
