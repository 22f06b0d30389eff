/*
 * Holds the settings for building a contour map from scattered points: grid size, interpolation
 * choice, Z range and contour spacing, display options for isolines and the colour scale, and an
 * advanced search block. ContourMapParam owns one ParamAdvance whose concrete type, ParamIDW or
 * ParamKriging, carries the method-specific options. Clone copies every value field and hands the
 * advanced block to its virtual Clone, so each subclass copies the shared search fields plus its
 * own. ParamAdvance.SetRadius derives the search radius from a minimum and maximum distance.
 */
namespace vargramGUI
{
    public class ContourMapParam
    {
        /// <summary>
        /// Defaults give a 100 by 100 grid and contours every 10 Z units. minZ and maxZ start at 0
        /// because bAutoZ is on.
        /// </summary>
        public ContourMapParam()
        {
            grdId = 0;
            rows = 100;
            cols = 100;
            algId = 1; // 1-Kriging, 2-IDW;
            minZ = 0;
            maxZ = 0;
            dz = 10;
            interval = 5;
            decimalPlaces = 2;
            conFlag = 1; //0-line,1-line area,2-mudline
            bAutoZ = true;
            bTriangle2 = false;
            bLoadFault = false;
            bRandomZ = true;
            bFill = true;
            isShowIsoline = true;
            isShowColorSign = true;
            colorSignWidth = 300;
            colorSignHeight = 100;
            attchedScale = 1000;
            isHLayUpColorSign = true;
            // A plain ParamAdvance carries only the search fields; the per-method options exist
            // only on the ParamIDW and ParamKriging subclasses.
            paramAdvance = new ParamAdvance();
        }

        public int grdId;
        public int rows;
        public int cols;
        public int algId;
        public double minZ;//计算z的最小值，如果bAutoZ为true，minZ和maxZ是要计算出来的，
        public double maxZ;
        public double dz;
        public bool bAutoZ;//if automatic calculate z value
        public int conFlag;
        public bool bTriangle2;
        public bool bLoadFault;
        public bool bFill;

        public bool isShowIsoline;
        public bool isShowColorSign;//是否显示颜色标尺
        public bool isHLayUpColorSign;//是否竖直摆放颜色标尺

        public double colorSignWidth;//颜色标尺的宽度，dpi == 96时(显示器的标准dpi)的dpi单位
        public double colorSignHeight;

        public int interval;//等值线的加粗间隔
        public int decimalPlaces;//颜色标尺的标签的小数点位数
        public double attchedScale = 1000;//矢量图的矢量缩放尺寸

        /// <summary>
        /// The constructor does not set these bounds, so they stay 0 until assigned.
        /// </summary>
        public double minX;//to calculate limit extent
        public double maxX;
        public double minY;
        public double maxY;
        public bool bRandomZ;

        public ParamAdvance paramAdvance;

        public ContourMapParam Clone()
        {
            // The new object already holds constructor defaults. When the source has no
            // paramAdvance, the copy keeps the fresh default one created here.
            ContourMapParam param = new ContourMapParam();
            param.grdId = this.grdId;
            param.rows = this.rows;
            param.cols = this.cols;
            param.algId = this.algId;
            param.minX = this.minX;
            param.minY = this.minY;
            param.minZ = this.minZ;
            param.maxX = this.maxX;
            param.maxY = this.maxY;
            param.maxZ = this.maxZ;
            param.dz = this.dz;
            param.interval = this.interval;
            param.decimalPlaces = this.decimalPlaces;
            param.bAutoZ = this.bAutoZ;
            param.conFlag = this.conFlag;
            param.bTriangle2 = this.bTriangle2;
            param.bRandomZ = this.bRandomZ;
            param.bLoadFault = this.bLoadFault;
            param.bFill = this.bFill;
            param.isShowIsoline = this.isShowIsoline;
            param.isShowColorSign = this.isShowColorSign;
            param.colorSignWidth = this.colorSignWidth;
            param.colorSignHeight = this.colorSignHeight;
            param.attchedScale = this.attchedScale;
            param.isHLayUpColorSign = this.isHLayUpColorSign;
            // Going through the virtual Clone lets the copy keep the concrete IDW or Kriging type.
            if (this.paramAdvance != null)
            {
                param.paramAdvance = this.paramAdvance.Clone();
            }
            return param;
        }
    }

    public class ParamAdvance
    {
        public ParamAdvance()
        {
            bSearch = false;
            minDist = maxDist = Radius = 0;
            totalNumber = 8;
            pieceNumber = 4;//每分区样点数量
        }

        public bool bSearch;
        public double Radius;
        public int totalNumber;//样点总数
        public int pieceNumber;//每分区样点数量
        public double minDist;
        public double maxDist;

        /// <summary>
        /// Stores the distances and search flag, then adjusts Radius and totalNumber. When b is
        /// false, the last branch always runs.
        /// </summary>
        public void SetRadius(double min, double max, bool b)
        {
            minDist = min;
            maxDist = max;
            bSearch = b;

            // With zero distances and no radius yet, defaults are restored. The later !bSearch
            // branch then sets totalNumber to 0 and recomputes Radius as 0/4=0, which falls back
            // to 100.
            if (min == max && max == 0 && Radius <= 0)
            {
                bSearch = false;
                Radius = 100;
                totalNumber = 8;
                pieceNumber = 4;//每分区样点数量
            }
            else if (Radius == 100)
            {
                // A radius still at the 100 default is treated as unset and recomputed from the
                // new distances, so min 5 gives 10.
                SetRadius(min, max);
            }

            // With search off, the radius is always recomputed from the distances, overwriting any
            // value set earlier.
            if (!bSearch)
            {
                totalNumber = 0;
                SetRadius(min, max);
            }
        }

        /// <summary>
        /// Prefers twice the minimum distance, otherwise a quarter of the maximum, so min 0 and max
        /// 400 give 100. A result of zero or below becomes 100.
        /// </summary>
        void SetRadius(double min, double max)
        {
            if (min > 0)
            {
                Radius = min * 2;
            }
            else
            {
                Radius = max / 4;
            }

            if (Radius <= 0)
            {
                Radius = 100;
            }
        }

        /// <summary>
        /// The base version returns null; each subclass overrides it to return an instance of its
        /// own type.
        /// </summary>
        public virtual ParamAdvance Clone()
        {
            return null;
        }
    }

    public class ParamIDW : ParamAdvance
    {
        public ParamIDW()
        {
            exp = 2;
            m_k = 1;//trend coefficient
            m_angle = 0;//trend angle
        }

        public double exp;
        public double m_k;
        public double m_angle;

        public override ParamAdvance Clone()
        {
            // Each search field is copied by hand because the base Clone supplies nothing to build
            // on. The IDW exponent and trend values are copied too.
            ParamIDW param = new ParamIDW();
            param.exp = this.exp;
            param.Radius = this.Radius;
            param.minDist = this.minDist;
            param.maxDist = this.maxDist;
            param.bSearch = this.bSearch;
            param.totalNumber = this.totalNumber;
            param.pieceNumber = this.pieceNumber;
            param.m_k = this.m_k;
            param.m_angle = this.m_angle;
            return param;
        }
    }

    public class ParamKriging : ParamAdvance
    {
        public ParamKriging()
        {
            mode = 1;
        }

        public int mode;
        public CNestedModel m_models = new CNestedModel();

        public override ParamAdvance Clone()
        {
            ParamKriging param = new ParamKriging();
            param.mode = this.mode;
            param.Radius = this.Radius;
            param.minDist = this.minDist;
            param.maxDist = this.maxDist;
            param.bSearch = this.bSearch;
            param.totalNumber = this.totalNumber;
            param.pieceNumber = this.pieceNumber;
            // m_models is set to the result of its own Clone rather than to the source's
            // reference.
            param.m_models = this.m_models.Clone();
            return param;
        }
    }

}
