using System.Collections.Generic;

namespace DataManager.DataWindows
{
    /// <summary>
    /// 属性单元
    /// </summary>
    public class jgDataPropertyType
    {
        /// <summary>
        /// 属性ID
        /// </summary>
        public string ID = "";
        /// <summary>
        /// 属性名称
        /// </summary>
        public string Text = "";
        /// <summary>
        /// 构造
        /// </summary>
        public jgDataPropertyType()
        {
        }
    };

    /// <summary>
    /// 时间序列
    /// </summary>
    public class WellDataTime
    {
        /// <summary>
        /// 年  
        /// </summary>
        public int Year;
        /// <summary>
        /// 月
        /// </summary>
        public int Month;
        /// <summary>
        /// 日
        /// </summary>
        public int Day;
        /// <summary>
        /// 小时
        /// </summary>
        public int Hour;
        /// <summary>
        /// 分钟
        /// </summary>
        public int Minute;
        /// <summary>
        /// 秒
        /// </summary>
        public int Second;
        /// <summary>
        /// 构造
        /// </summary>
        public WellDataTime()
        {
            // All six fields start at zero, so a new instance holds no valid calendar date. Month
            // and Day are 0, which DateTime rejects, so check before converting.
            Year = 0;
            Month = 0;
            Day = 0;
            Hour = 0;
            Minute = 0;
            Second = 0;
        }
    };
    /// <summary>
    /// 井描述信息单元
    /// </summary>
    public class jgWellInfo
    {
        /// <summary>
        /// 井ID
        /// </summary>
        public string ID = "";
        /// <summary>
        /// 井名
        /// </summary>
        public string Name = "";
        /// <summary>
        /// 绝对桩号X
        /// </summary>
        public double X;
        /// <summary>
        /// 绝对桩号Y
        /// </summary>
        public double Y;
        /// <summary>
        /// 大地坐标X
        /// </summary>
        public double BX;
        /// <summary>
        /// 大地坐标Y
        /// </summary>
        public double BY;
        /// <summary>
        /// 井型
        /// </summary>
        public string WellType = "";
        /// <summary>
        /// 井深(m)
        /// </summary>
        public double Depth;
        /// <summary>
        /// 井海拔(m)
        /// </summary>
        public double Elevation;
        /// <summary>
        /// 完钻日期
        /// </summary>
        public WellDataTime CompletionDate = new WellDataTime();
        /// <summary>
        /// 储层横向研究范围（起始深度m）
        /// </summary>
        public double ResearchTop;
        /// <summary>
        /// 储层横向研究范围（结束深度m）
        /// </summary>
        public double ResearchBottom;
        /// <summary>
        /// 缺省井曲线集合
        /// </summary>
        public List<uint> TrackDataCollect = new List<uint>();
        /// <summary>
        /// 构造
        /// </summary>
        public jgWellInfo()
        {
            // Elevation is not assigned, but as a double field it already defaults to 0.0.
            X = 0.0;
            Y = 0.0;
            BX = 0.0;
            BY = 0.0;
            // Top and bottom both start at 0.0, an empty study range. Nothing here requires
            // ResearchTop to be no greater than ResearchBottom or to lie within Depth, so callers
            // must check the order themselves.
            ResearchTop = 0.0;
            ResearchBottom = 0.0;
            // A Depth of 0.0 cannot be told apart from an unknown depth.
            Depth = 0.0;
        }
    };

    /// <summary>
    /// 连井剖面线单元
    /// </summary>
    public class jgWellSectionLine
    {
        /// <summary>
        /// 连井剖面线名称
        /// </summary>
        public string SectionLineName = "";
        /// <summary>
        /// 连井剖面线测量控制点(折线)
        /// </summary>
        public string SectionLinePoints = "";
        /// <summary>
        /// 连井剖面中的井名列表
        /// </summary>
        public string SectionLineWells = "";
        /// <summary>
        /// 构造
        /// </summary>
        public jgWellSectionLine() { }
    };

    /// <summary>
    /// 地层单元(该结构不序列化保存到本地数据库,其数据有地质层位库中对象转换而来)
    /// </summary>
    public class jgLandLayers
    {
        /// <summary>
        /// 地层名称
        /// </summary>
        public string LayersName = "";
        /// <summary>
        /// 地质年代
        /// </summary>
        public string GeoTime = "";
        /// <summary>
        /// 层位划分井集合
        /// </summary>
        public List<jgWellInfo> LandWells = new List<jgWellInfo>();
        /// <summary>
        /// 构造
        /// </summary>
        public jgLandLayers() { }
    };

    /// <summary>
    /// 连井关系线
    /// </summary>
    public class jgLinkRelations
    {
        /// <summary>
        /// 连井关系线名称
        /// </summary>
        public string LinkRelationName = "";
        /// <summary>
        /// 连井关系线点集合
        /// </summary>
        public string LinkRelationPoints = "";
        /// <summary>
        /// 连井关系线道集合
        /// </summary>
        public string LinkRelationWells = "";
        /// <summary>
        /// 构造
        /// </summary>
        public jgLinkRelations() { }
    };

}
