/*
 * Checks the variogram models' values at chosen lags and directions, and how CNestedModel sums its
 * models and packs them into, and reads them back from, a flat array of doubles. Expected values
 * are worked by hand from each model's constructor arguments.
 */
using System;
using vargramGUI;
using Xunit;

namespace Tests.Variogram
{
    public class VarModelTests
    {
        [Fact]
        public void NestedModelValuesAndExportImport()
        {
            CNestedModel model = new CNestedModel();
            model.m_models.Add(new CNuggetModel(0.5, 1, 0));
            model.m_models.Add(new CSphereModel(2, 10, 2, 90));
            // Along the model's direction (90 degrees) the range is 10; across it, 5.
            Assert.Equal(0.5 + 1.375, model.CalcValue(5, 90), 6);
            // Across the 90-degree direction the range shrinks to 5, so lag 5 already reaches the
            // sphere's full 2, plus the 0.5 nugget.
            Assert.Equal(2.5, model.CalcValue(5, 0), 6);

            double[] data = new double[10];
            int len = data.Length;
            Assert.True(model.ExportData(data, ref len));
            // Each model packs into five numbers, a type code then four values: the nugget as 5,
            // 0.5, 1e-11, 1, 0 and the sphere as 0, 2, 10, 2, 90.
            Assert.Equal(new double[] { 5, 0.5, 0.00000000001, 1, 0, 0, 2, 10, 2, 90 }, data);
            CNestedModel copy = new CNestedModel();
            copy.ImportData(data);
            Assert.IsType<CNuggetModel>(copy.m_models[0]);
            Assert.Equal(model.CalcValue(7, 30), copy.CalcValue(7, 30), 10);
        }

        [Fact]
        public void SphereBelowAndAtRange()
        {
            CSphereModel model = new CSphereModel(2, 10, 1, 0);
            // Lag 5 is half the range of 10: 2 × (1.5·0.5 − 0.5·0.5³) = 1.375. At or past the
            // range the value stays at 2.
            Assert.Equal(1.375, model.CalcValue3(5), 10);
            Assert.Equal(2, model.CalcValue3(10), 10);
            Assert.Equal(2, model.CalcValue3(50), 10);
        }

        [Fact]
        public void NuggetJumpsToItsScaleAwayFromZero()
        {
            CNuggetModel nugget = new CNuggetModel(0.3, 1, 0);
            Assert.Equal(0, nugget.CalcValue(0, 0));
            Assert.Equal(0.3, nugget.CalcValue(0.001, 45), 10);
        }

        [Fact]
        public void ExponentialAndPowerModels()
        {
            Assert.Equal(2 * (1 - Math.Exp(-1)), new CExponentialModel(2, 10, 1, 0).CalcValue3(10), 10);
            // 3 × 4^1.5 = 3 × 8 = 24.
            Assert.Equal(3 * 8, new CPowerModel(3, 1.5, 1, 0).CalcValue3(4), 10);
            Assert.Equal(0, new CPowerModel(3, 1.5, 1, 0).CalcValue3(0));
        }

        [Fact]
        public void AnisotropyScalesTheLagAcrossTheAngle()
        {
            CLinearModel model = new CLinearModel(1, 3, 30);
            double along = 30 / 180.0 * 3.1415926;
            Assert.Equal(4, model.CalcValue2(4 * Math.Cos(along), 4 * Math.Sin(along)), 6);
            // At 120 degrees, across the 30-degree axis, lag 4 is stretched by the factor 3,
            // giving 12; along the axis it stays 4.
            Assert.Equal(12, model.CalcValue(4, 120), 6);
        }

        [Fact]
        public void NestedModelSumsItsModels()
        {
            CNestedModel model = new CNestedModel();
            Assert.Equal(0, model.CalcValue(5, 0));
            model.m_models.Add(new CLinearModel(1, 1, 0));
            model.m_models.Add(new CExponentialModel(2, 3, 1, 0));
            Assert.Equal(5 + 2 * (1 - Math.Exp(-5.0 / 3)), model.CalcValue(5, 0), 10);
        }

        [Fact]
        public void ExportRefusesAShortBufferAndAnEmptyModel()
        {
            CNestedModel model = new CNestedModel();
            int len = 10;
            Assert.False(model.ExportData(new double[10], ref len));
            model.m_models.Add(new CGaussianModel(1, 2, 1, 0));
            len = 4;
            Assert.False(model.ExportData(new double[10], ref len));
            // An empty model fails. With one model, five slots are needed, so len 4 fails and is
            // left at 4.
            Assert.Equal(4, len);
        }

        [Fact]
        public void ImportAppendsAndIgnoresAShortTail()
        {
            CNestedModel model = new CNestedModel();
            model.m_models.Add(new CLinearModel(1, 1, 0));
            // The first five values make a Gaussian (type 2) with m_a 4, appended after the linear
            // model; the trailing three values are fewer than five and are dropped.
            model.ImportData(new double[] { 2, 1.5, 4, 1, 0, 3, 9, 9 });
            Assert.Equal(2, model.m_models.Count);
            CGaussianModel gaussian = Assert.IsType<CGaussianModel>(model.m_models[1]);
            Assert.Equal(4, gaussian.m_a);
        }
    }
}
