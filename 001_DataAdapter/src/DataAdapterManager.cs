/*
 * Picks the data-access objects for the configured data source. Each Create method reads the
 * source type from ConfigManager.GetWorkAreaType. The single-well and plan methods also parse the
 * feature id to choose a concrete class. Results are kept in static fields shared by all callers.
 * The work-area adapter is built once and then reused. The other two are rebuilt on each XML call,
 * and on branches that assign nothing their field keeps the value from an earlier call.
 */
using DataCommon;

namespace DataAdapter
{
//    负责根据不同的数据源类型创建不同DataAdapter的实现
    public class DataAdapterManager
    {
        /// <summary>
        /// Cached for the life of the process. It stays null, and is retried on the next call, when
        /// the source type matches no case.
        /// </summary>
        static IWorkAreaDataAdapter _iWorkAreaDataAdapter = null;
        /// <summary>
        /// Shared by every call of CreateISingleWellDataAdapter. Each XML call replaces it, so it
        /// holds only the most recently created adapter.
        /// </summary>
        static ISingleWellDataAdapter _iSingleWellDataAdapter = null;
        /// <summary>
        /// Shared by every call of CreateIPlanDataAdapter. It is only ever assigned a
        /// PlanWellDataAdapter_XML or null.
        /// </summary>
        static IPlanDataAdapter _iPlanDataAdapter = null;

        public static IWorkAreaDataAdapter CreateIWorkAreaDataAdapter()
        {
            // Only the first non-null result is kept. Later calls skip the config read, so a
            // changed source type has no effect once an adapter exists.
            if (_iWorkAreaDataAdapter == null)
            {
                int dataSourceType = ConfigManager.GetWorkAreaType();
                switch (dataSourceType)
                {
                    case (int)DataSourceType.XML:
                        _iWorkAreaDataAdapter = new WorkAreaDataAdapter_XML();
                        break;
                    case (int)DataSourceType.ORACLE:
                        _iWorkAreaDataAdapter = new WorkAreaDataAdapter_Ora();
                        break;
                    case (int)DataSourceType.SQlServer:
                        _iWorkAreaDataAdapter = new WorkAreaDataAdapter_SQL();
                        break;
                    default:
                        _iWorkAreaDataAdapter = null;
                        break;
                }
            }
            return _iWorkAreaDataAdapter;
        }

        /// <summary>
        /// Returns an adapter for one feature of a single well. With an XML source, featureId must
        /// be a decimal integer string because int.Parse throws on anything else: "12" is accepted,
        /// but "" or "12a" throws before any adapter is made.
        /// </summary>
        public static ISingleWellDataAdapter CreateISingleWellDataAdapter(string featureId)
        {
            int dataSourceType = ConfigManager.GetWorkAreaType();
            switch (dataSourceType)
            {
                case (int)DataSourceType.XML:
                    // Several feature ids share one adapter class. The grouping below maps each id
                    // to the class that reads its XML layout.
                    switch (int.Parse(featureId))
                    {
                        case (int)FeatureId.PROSPCURVEDATA:
                        case (int)FeatureId.PROSPCURVEDATA2:
                        case (int)FeatureId.PROSPLITHODATA: //钻头位置
                        case (int)FeatureId.PROSPLITHODATA2: //构型
                        case (int)FeatureId.LOGTRACEDATASET:
                        case (int)FeatureId.LOGTRACEDATASET1: //复杂结构井设计参数
                            _iSingleWellDataAdapter = new SpeSingWellDataAdapter_XML();
                            break;
                        case (int)FeatureId.PHOTOGRAPHICDATASET:  //图片
                        case (int)FeatureId.PROSPMUDDATA:  //钻井液
                        case (int)FeatureId.PROSPSOLBASED:  //泥浆性能详细描述
                        case (int)FeatureId.PROSPANNOTATIONDATA:  //批注
                            _iSingleWellDataAdapter = new PictureSingWellDataAdapter_XML();
                            break;
                        case (int)FeatureId.PROSPPOCHANGERUNNING:  //井眼轨道计划
                            _iSingleWellDataAdapter = new WellCurveDataAdapter_XML();
                            break;
                        //钻井参数相关的曲线
                        case (int)FeatureId.PROSPDRILLPARAM:  //钻井参数
                        case (int)FeatureId.PROSPDRILLPARAM2:  //钻头名称
                        case (int)FeatureId.PROSPDRILLPARAM3:  //机械转速与工具面角
                        case (int)FeatureId.PROSPDRILLPARAM4:  //循环排量和钻头直径
                            _iSingleWellDataAdapter = new WellCurve_1DataAdapter_XML();
                            break;
                        case (int)FeatureId.PROSPWELLPLANPATH:  //计划井眼轨迹
                            _iSingleWellDataAdapter = new WellPathDataAdapter_XML();
                            break;
                        case (int)FeatureId.PROSPSTRATAINFO:  //地层岩性剖面及岩石性质
                        case (int)FeatureId.PROSPDRILLSTATE:  //钻井状况及井眼稳定情况
                        case (int)FeatureId.PROSPCGFEATURE:  //砾石充填设计的特殊参数
                        case (int)FeatureId.PROSPGRITPLUG:  //水泥灌注设计参数
                        case (int)FeatureId.PROSPFRACTURING:  //压裂施工设计参数
                        case (int)FeatureId.PROSPCASINGCEM:  //套管和固井
                        case (int)FeatureId.PROSPKICKOFF:  //井眼拉开方式
                        case (int)FeatureId.PROSPDRILLBITSAMPLE: //钻头与取心施工参数
                        case (int)FeatureId.PROSPDILLSTEM:  //钻具设计
                        case (int)FeatureId.PROSPBOP:  //防喷器统计表编辑
                        case (int)FeatureId.PROSPUPPERLIMIT: //封隔器计划座封点
                        case (int)FeatureId.PROSPWORKMEASURE:  //作业施工参数
                        case (int)FeatureId.PROSPWORKDESCRIPTION: //作业施工说明
                        case (int)FeatureId.PROSPSEPLANGLE:  //分离器级别设计参数
                        case (int)FeatureId.PROSPANNULUS:  //环空参数
                        case (int)FeatureId.PROSPBEFAKEROPACK: //封隔器座封分布表编辑
                        case (int)FeatureId.PROSPINJECTION:{ //注入参数
                            _iSingleWellDataAdapter = new WellTextDataAdapter_XML();
                            break;
                        }
                        // Any id not listed falls through to the base SingleWellDataAdapter_XML,
                        // from which WellTextDataAdapter_XML derives.
                        default:
                            _iSingleWellDataAdapter = new SingleWellDataAdapter_XML();
                            break;
                    }
                    break;
                // For ORACLE and SQlServer nothing is assigned. The method returns whatever the
                // static field held from an earlier call, or null if there was none.
                case (int)DataSourceType.ORACLE:
                    break;
                case (int)DataSourceType.SQlServer:
                    break;
                default:
                    _iSingleWellDataAdapter = null;
                    break;
            }
            return _iSingleWellDataAdapter;
        }

        /// <summary>
        /// Returns the plan adapter for a feature. With an XML source, featureId must parse as an
        /// integer, otherwise int.Parse throws.
        /// </summary>
        public static IPlanDataAdapter CreateIPlanDataAdapter(string featureId)
        {
            int dataSourceType = ConfigManager.GetWorkAreaType();
            switch (dataSourceType)
            {
                case (int)DataSourceType.XML:
                    int id = int.Parse(featureId);
                    switch (id)
                    {
                        case (int)FeatureId.DEVIATEWELL:  //大斜度井
                            _iPlanDataAdapter = new PlanWellDataAdapter_XML();
                            break;
                       
                        // Ids other than DEVIATEWELL leave the field unchanged. The result is then
                        // the last assigned plan adapter, or null.
                        default:
                            break;
                    }

                    break;
                case (int)DataSourceType.ORACLE:
                    break;
                case (int)DataSourceType.SQlServer:
                    break;
                default:
                    _iPlanDataAdapter = null;
                    break;
            }
            return _iPlanDataAdapter;
        }

    }
}
