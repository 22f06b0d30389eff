// Example use of the variogram library: evaluates a nested model (nugget plus spherical) at a few
// distances and clones a set of contour-map parameters.
using System;
using vargramGUI;

namespace VariogramExample
{
    static class Program
    {
        static void Main()
        {
            CNestedModel model = new CNestedModel();
            model.m_models.Add(new CNuggetModel(0.5, 1, 0));
            model.m_models.Add(new CSphereModel(2, 100, 1, 0));
            foreach (double h in new double[] { 0, 25, 50, 100, 150 })
            {
                Console.WriteLine("gamma({0}) = {1:F4}", h, model.CalcValue(h, 0));
            }

            ContourMapParam param = new ContourMapParam();
            ParamKriging kriging = new ParamKriging();
            kriging.m_models = model;
            kriging.SetRadius(0, 400, false);
            param.paramAdvance = kriging;
            ContourMapParam copy = param.Clone();
            Console.WriteLine("clone: rows {0}, cols {1}, radius {2}, models {3}", copy.rows, copy.cols, copy.paramAdvance.Radius, ((ParamKriging)copy.paramAdvance).m_models.m_models.Count);
        }
    }
}
