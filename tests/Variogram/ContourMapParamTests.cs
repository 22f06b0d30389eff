/*
 * Checks ContourMapParam.Clone and ParamAdvance.SetRadius by their visible fields. Clone must keep
 * rows and copy paramAdvance as a separate object of the same derived type. SetRadius must set the
 * radius, search flag and count from a minimum, a maximum and a bool.
 */
using vargramGUI;
using Xunit;

namespace Tests.Variogram
{
    public class ContourMapParamTests
    {
        [Fact]
        public void CloneAndRadius()
        {
            ContourMapParam param = new ContourMapParam();
            param.rows = 50;
            param.paramAdvance = new ParamIDW();
            param.paramAdvance.SetRadius(5, 100, true);
            // The copy keeps the runtime type ParamIDW and the minimum of 5 that SetRadius stored
            // in minDist.
            ContourMapParam copy = param.Clone();
            Assert.Equal(50, copy.rows);
            Assert.Equal(5, copy.paramAdvance.minDist);
            Assert.IsType<ParamIDW>(copy.paramAdvance);
        }

        [Fact]
        public void CloneCopiesTheAdvancedParametersDeeply()
        {
            ContourMapParam param = new ContourMapParam();
            ParamIDW idw = new ParamIDW();
            idw.exp = 3;
            param.paramAdvance = idw;
            ContourMapParam copy = param.Clone();
            Assert.NotSame(idw, copy.paramAdvance);
            Assert.Equal(3, ((ParamIDW)copy.paramAdvance).exp);

            ParamKriging kriging = new ParamKriging();
            kriging.mode = 2;
            kriging.m_models.m_models.Add(new CSphereModel());
            param.paramAdvance = kriging;
            ParamKriging krigingCopy = (ParamKriging)param.Clone().paramAdvance;
            Assert.Equal(2, krigingCopy.mode);
            Assert.NotSame(kriging.m_models, krigingCopy.m_models);
            // Clearing the copy's model list must leave the original with its one sphere model, so
            // the inner list is copied, not shared.
            krigingCopy.m_models.m_models.Clear();
            Assert.Single(kriging.m_models.m_models);

            // A plain ParamAdvance clones to null.
            param.paramAdvance = new ParamAdvance();
            Assert.Null(param.Clone().paramAdvance);
        }

        [Fact]
        public void SetRadiusBranches()
        {
            ParamAdvance seeded = new ParamAdvance();
            seeded.SetRadius(0, 0, true);
            // With both min and max at 0, the expected result is no search, radius 100 and a count
            // of 0.
            Assert.Equal(new object[] { false, 100.0, 0 }, new object[] { seeded.bSearch, seeded.Radius, seeded.totalNumber });

            // A seeded radius is recalculated from the range: twice min, else a quarter of max.
            seeded.SetRadius(5, 50, true);
            Assert.Equal(10, seeded.Radius);
            Assert.True(seeded.bSearch);

            ParamAdvance searching = new ParamAdvance();
            searching.Radius = 30;
            searching.SetRadius(0, 400, true);
            // A radius already set to 30 is expected to stay 30 for a range of 0 to 400.
            Assert.Equal(30, searching.Radius);

            searching.SetRadius(0, -8, false);
            // With the bool false, a max of -8 gives radius 100 and count 0, while a min of 20
            // below gives 40, twice the minimum.
            Assert.Equal(100, searching.Radius);
            Assert.Equal(0, searching.totalNumber);
            searching.SetRadius(20, 400, false);
            Assert.Equal(40, searching.Radius);
        }
    }
}
