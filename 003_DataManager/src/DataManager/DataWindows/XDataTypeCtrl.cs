/*
 * Builds a two-pane navigator: the left tree lists the active work area, an all-wells entry and,
 * optionally, wells and well section lines; the right tree lists data types read from
 * configuration. At construction, well records are fetched from the data service and parsed into
 * jgWellInfo objects, then both trees are built, with the type tree disabled until a well or the
 * all-wells entry is clicked. Clicking a well resets every type icon and then marks the types that
 * well already has data for, using track IDs loaded from the service and cached on the well.
 * Right-clicks offer close menus only when a tab in the shared tab control shows matching data;
 * the menu items raise events, and subscribers read currCloseWellData or currCloseDataType, which
 * the right-click stored beforehand. Selection changes are reported through DataCtrlChange, and
 * callers read the current choice through the Current* properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using DataServer;
using DataCommon;

namespace DataManager.DataWindows
{
    public partial class XDataTypeCtrl : UserControl
    {
        #region 变量封装
        //当前活动的地区块名
        private string m_ActiveWorkAreaName = "";
        //当前的工区库名
        private string m_WorkAreaLib = "";
        //当前工区库工区文件夹
        private string m_WorkAreaLibFullPath = "";
        //当前活动工区的路径
        private string m_ActiveWorkAreaPath = "";
        //当前展开的节点
        private TreeNode m_TreeSelected;
        //当前展开的节点
        private TreeNode m_TypeSelected;
        //测窗点
        private Crownwood.Magic.Controls.TabControl m_tabMain;

        //当前操作的井节点
        private TreeNode _currCloseWellData = null;
        /// <summary>
        /// Node that was last right-clicked in the object tree; tsCloseWellData_Click subscribers
        /// read it to learn which well to close.
        /// </summary>
        public TreeNode currCloseWellData
        {
            get { return _currCloseWellData; }
            set { _currCloseWellData = value; }
        }
        //当前操作的数据类型标识
        private string _currCloseDataType = string.Empty;
        /// <summary>
        /// ID string of the data type that was last right-clicked; it is compared with each tab's
        /// FeatureID and read by DataTypeCloseChange subscribers.
        /// </summary>
        public string currCloseDataType
        {
            get { return _currCloseDataType; }
            set { _currCloseDataType = value; }
        }

        /// <summary>
        /// Raised after a left click in either tree, with the clicked TreeView as sender, so a host
        /// can re-read the Current* properties.
        /// </summary>
        public delegate void DataCtrlChangeEvent(object send);
        private event DataCtrlChangeEvent mDataCtrlChange;
        public event DataCtrlChangeEvent DataCtrlChange
        {
            add { mDataCtrlChange += value; }
            remove { mDataCtrlChange -= value; }
        }

        /// <summary>
        /// Raised by the "close this well's data" menu item; the sender is the menu item, not the
        /// tree node.
        /// </summary>
        public delegate void WellDataCloseChangeEvent(object send);
        private event WellDataCloseChangeEvent mWellDataCloseChange;
        public event WellDataCloseChangeEvent WellDataCloseChange
        {
            add { mWellDataCloseChange += value; }
            remove { mWellDataCloseChange -= value; }
        }

        /// <summary>
        /// Raised by the "close this data type" menu item; subscribers take the type ID from
        /// currCloseDataType.
        /// </summary>
        public delegate void DataTypeCloseChangeEvent(object send);
        private event DataTypeCloseChangeEvent mDataTypeCloseChange;
        public event DataTypeCloseChangeEvent DataTypeCloseChange
        {
            add { mDataTypeCloseChange += value; }
            remove { mDataTypeCloseChange -= value; }
        }
        #endregion

        #region 属性封装
        /// <summary>
        /// 当前对象的节点
        /// </summary>
        public TreeNode CurrentObjNode
        {
            get { return m_TreeSelected; }
        }
        /// <summary>
        /// 当前对象的名称
        /// </summary>
        public string CurrentObjName
        {
            get
            {
                // Empty string, not null, when nothing is selected, so callers can compare text
                // without a null check.
                if (m_TreeSelected == null)
                {
                    return string.Empty;
                }
                return m_TreeSelected.Text;
            }
        }

        /// <summary>
        /// 当前数据类型的节点
        /// </summary>
        public TreeNode CurrentDataNode
        {
            get { return m_TypeSelected; }
        }
        /// <summary>
        /// 当前数据的类型名称
        /// </summary>
        public string CurrentDataType
        {
            get
            {
                if (m_TypeSelected == null)
                {
                    return string.Empty;
                }
                return m_TypeSelected.Text;
            }
        }
        /// <summary>
        /// 当前数据类型ID
        /// </summary>
        public int CurrentDataTypeID
        {
            get
            {
                if (m_TypeSelected != null)
                {
                    // Type leaves carry a jgDataPropertyType tag built in BuildDataTypeTree; group
                    // roots carry no tag, so a null tag returns -1.
                    jgDataPropertyType aProper = (jgDataPropertyType)m_TypeSelected.Tag;
                    if (aProper != null)
                    {
                        // The ID is kept as text; a non-numeric ID from configuration makes
                        // int.Parse throw FormatException here.
                        return int.Parse(aProper.ID);
                    }
                    return -1;
                }
                return -1;
            }
        }

        /// <summary>
        /// Only read by CreateTree, and the constructor has already built the tree, so a change
        /// takes effect after RefreshObjTree or CreateTree is called.
        /// </summary>
        public bool DisplayWellList
        {
            set { _displayWellList = value; }
        }

        /// <summary>
        /// Same timing as DisplayWellList: applies from the next tree rebuild; defaults to hidden.
        /// </summary>
        public bool DisplaySectionlineList
        {
            set { _displaySectionlineList = value; }
        }
        #endregion

        //是否显示井列表
        private bool _displayWellList = true;
        //是否显示连井剖面列表
        private bool _displaySectionlineList = false;
        /// <summary>
        /// Localized captions set in InitDefault; the two list captions also serve as node Name
        /// keys so the refresh methods can find those nodes with IndexOfKey.
        /// </summary>
        private string _wellDataNodeName = "";
        private string _wellListNodeName = "";
        private string _sectionLineListNodeName = "";

        /// <summary>
        /// Compared with WellClass values in GetWellListNode to choose a flat or grouped well list;
        /// any other value produces an empty list folder.
        /// </summary>
        private int m_WellClass;
        //井列表信息
        private List<jgWellInfo> m_wellInfoList = new List<jgWellInfo>();
        //连井剖面列表
        private List<jgWellSectionLine> m_SectionLineList = new List<jgWellSectionLine>();

        /// <summary>
        /// The tab control is the one whose pages hold frmXData views; right-click handlers inspect
        /// it to decide whether a close menu applies.
        /// </summary>
        public XDataTypeCtrl(Crownwood.Magic.Controls.TabControl tabMain)
        {
            m_tabMain = tabMain;
            InitializeComponent();
            InitDefault();
        }

        /// <summary>
        /// Order matters: captions and the well list must exist before CreateTree uses them, and
        /// the type tree is built last and left disabled.
        /// </summary>
        private void InitDefault()
        {
            m_ActiveWorkAreaName = DataServiceManager.CreateService().GetWorkAreaName();

            // The messages are looked up by code so the captions follow the active language.
            _wellListNodeName = DataCommon.LanguageManager.GetMsgContent("006");//"井列表";
            _sectionLineListNodeName = DataCommon.LanguageManager.GetMsgContent("007");//"连井剖面";
            _wellDataNodeName = DataCommon.LanguageManager.GetMsgContent("008");  //"本井数据";

            InitObjectInform();
            CreateTree();
            InitDataType();
        }

        #region 初始化相关
        /// <summary>
        /// 初始化相应的需要工使用的信息
        /// </summary>
        private void InitObjectInform()
        {
            // The list is cleared first so that RefreshObjTree can call this again without
            // duplicating wells.
            m_wellInfoList.Clear();

            // The service returns all wells of the active work area as one string of records.
            string wellCollect = DataServiceManager.CreateService().GetActiveWorkAreaRes(9, null);
            if (!string.IsNullOrEmpty(wellCollect))
            {
                // CRLF is turned into the same backslash separator, so records split on either;
                // for example "a\r\nb\\c" gives "a", "b", "c".
                wellCollect = wellCollect.Replace("\r\n", "\\");
                string[] wellArray = wellCollect.Split('\\');
                foreach (string item in wellArray)
                {
                    // Empty pieces, which come from a trailing or doubled separator, are skipped
                    // rather than parsed.
                    if (!string.IsNullOrEmpty(item))
                    {
                        jgWellInfo wellInfo = GetWellInformation(item);
                        if (wellInfo != null)
                        {
                            m_wellInfoList.Add(wellInfo);
                        }
                    }
                }
            }

            // Section lines are rebuilt the same way, one jgWellSectionLine per non-empty name.
            m_SectionLineList.Clear();
            String lineList = string.Empty;
            if (!string.IsNullOrEmpty(lineList))
            {
                lineList = lineList.Replace("\r\n", "\\");
                string[] lineArray = lineList.Split('\\');
                foreach (string item in lineArray)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        jgWellSectionLine sectionLine = new jgWellSectionLine();
                        sectionLine.SectionLineName = item;
                        m_SectionLineList.Add(sectionLine);
                    }
                }
            }
        }
        /// <summary>
        /// 得到井的基本信息
        /// </summary>
        /// <param name="sWellInfo"></param>
        /// <returns></returns>
        private jgWellInfo GetWellInformation(string sWellInfo)
        {
            // Empty input gives null, which InitObjectInform skips; a record with too few '#' or
            // ',' fields or a non-numeric value throws instead, and nothing here catches it.
            if (!string.IsNullOrEmpty(sWellInfo))
            {
                jgWellInfo aStruct = new jgWellInfo();
                // Field layout: 0 coordinates, 1 name, 2 well type, 3 depth, 4 elevation, 5 and 6
                // research top and bottom, 7 completion date.
                string[] Info = sWellInfo.Split('#');
                // 测线 测点
                string tempXYInfo = Info[0];
                string[] tempPostion = tempXYInfo.Split(',');
                aStruct.X = Convert.ToDouble(tempPostion[0]);
                aStruct.Y = Convert.ToDouble(tempPostion[1]);
                aStruct.BX = Convert.ToDouble(tempPostion[2]);
                aStruct.BY = Convert.ToDouble(tempPostion[3]);
                // 井名
                aStruct.Name = Info[1];
                // 井类型
                aStruct.WellType = Info[2];
                // 注释 略
                // 井深
                aStruct.Depth = Convert.ToDouble(Info[3]);
                // 海拔高度
                aStruct.Elevation = Convert.ToDouble(Info[4]);
                // 层位开始
                aStruct.ResearchTop = Convert.ToDouble(Info[5]);
                // 层位结束时间
                aStruct.ResearchBottom = Convert.ToDouble(Info[6]);
                // 钻井日期 - 完钻日期
                string tempData = Info[7];
                // The date is written as year/month/day/hour/minute/second separated by '/'.
                string[] tempArray = tempData.Split('/');
                // With fewer than six parts the completion date keeps its default values, and
                // those defaults then form their own year group when wells are grouped by year.
                if (tempArray.Length >= 6)
                {
                    //year  月  day hour mintue second
                    aStruct.CompletionDate.Year = Convert.ToInt32(tempArray[0]);
                    aStruct.CompletionDate.Month = Convert.ToInt32(tempArray[1]);
                    aStruct.CompletionDate.Day = Convert.ToInt32(tempArray[2]);
                    aStruct.CompletionDate.Hour = Convert.ToInt32(tempArray[3]);
                    aStruct.CompletionDate.Minute = Convert.ToInt32(tempArray[4]);
                    aStruct.CompletionDate.Second = Convert.ToInt32(tempArray[5]);
                }
                // Only the first eight fields are read; any further fields are ignored.
                return aStruct;
            }
            return null;
        }
        #endregion

        #region 树方法操作
        /// <summary>
        /// 创建导航树
        /// </summary>
        public void CreateTree()
        {
            //根目录
            m_DataObjTree.Nodes.Clear();
            // The root is always Nodes[0]; RefreshWellList and RefreshSectionLineList rely on that
            // to find their list nodes.
            TreeNode rootNode = new TreeNode(m_ActiveWorkAreaName);
            rootNode.ImageKey = "WORKAREA";
            rootNode.SelectedImageKey = "WORKAREA";
            // Tags drive click handling: NormalNull disables the type tree, ALLWELL keeps the
            // object selected, and jgWellInfo enables the type tree.
            rootNode.Tag = TargetType.NormalNull;
            m_DataObjTree.Nodes.Add(rootNode);

            //全井数据
            TreeNode wellDataNode = new TreeNode(_wellDataNodeName);
            wellDataNode.ImageKey = "WELL";
            wellDataNode.SelectedImageKey = "WELL";
            wellDataNode.Tag = TargetType.ALLWELL;
            rootNode.Nodes.Add(wellDataNode);

            //井列表
            if (_displayWellList)
            {
                // A null result is not added, so the root then only holds the all-wells entry.
                TreeNode wellListNode = GetWellListNode();
                if (wellListNode != null)
                {
                    rootNode.Nodes.Add(wellListNode);
                }
            }

            //连井剖面列表
            if (_displaySectionlineList)
            {
                TreeNode sectionLineListNode = GetSectionLineListNode();
                if (sectionLineListNode != null)
                {
                    rootNode.Nodes.Add(sectionLineListNode);
                }
            }

            // Expanding fires ObjAfterExpand for each node below the root, giving folders their
            // open icon.
            rootNode.ExpandAll();
        }
        /// <summary>
        /// 刷新树状结构
        /// </summary>
        public void RefreshObjTree()
        {
            // Unlike RefreshWellList, this reloads wells from the service before rebuilding, and
            // it also resets the object tree's selection.
            InitObjectInform();
            CreateTree();
        }

        /// <summary>
        /// 刷新井列表
        /// </summary>
        public void RefreshWellList()
        {
            // Nothing to replace when the well list is not shown.
            if (!_displayWellList)
            {
                return;
            }
            // Searches only the root's direct children, which is where CreateTree places the list
            // node.
            TreeNodeCollection nodes = m_DataObjTree.Nodes[0].Nodes;
            // The Name key equals the caption set in GetWellListNode; for children [all wells,
            // well list] the index is 1.
            int index = nodes.IndexOfKey(_wellListNodeName);
            //井列表节点不存在
            if (index < 0)
            {
                return;
            }
            // The new node goes back at the same index, so the list keeps its position among the
            // root's children. m_wellInfoList is not reloaded here, so callers that need fresh
            // wells must update it or use RefreshObjTree.
            nodes.RemoveByKey(_wellListNodeName);
            TreeNode newWellListNode = GetWellListNode();
            nodes.Insert(index, newWellListNode);
            newWellListNode.Expand();
        }
        /// <summary>
        /// 刷新连井剖面列表
        /// </summary>
        public void RefreshSectionLineList()
        {
            if (!_displaySectionlineList)
            {
                return;
            }
            // Same replace-in-place scheme as RefreshWellList, applied to the section-line node.
            TreeNodeCollection nodes = m_DataObjTree.Nodes[0].Nodes;
            int index = nodes.IndexOfKey(_sectionLineListNodeName);
            //连井剖面列表节点不存在
            if (index < 0)
            {
                return;
            }
            nodes.RemoveAt(index);
            TreeNode newSectionLineListNode = GetSectionLineListNode();
            nodes.Insert(index, newSectionLineListNode);
            newSectionLineListNode.Expand();
        }

        /// <summary>
        /// 获取得到井列表的节点
        /// </summary>
        /// <returns></returns>
        private TreeNode GetWellListNode()
        {
            TreeNode wellListRootNode = new TreeNode(_wellListNodeName);
            // Setting Name makes the node findable with IndexOfKey and RemoveByKey in
            // RefreshWellList.
            wellListRootNode.Name = _wellListNodeName;
            wellListRootNode.ImageKey = "FOLDER";
            wellListRootNode.SelectedImageKey = "FOLDER";
            wellListRootNode.Tag = TargetType.NormalNull;

            // The root node is built before this check, but a null list still returns null and the
            // root is discarded.
            if (m_wellInfoList == null)
            {
                return null;
            }

            switch (m_WellClass)
            {
                //不分类
                case (int)WellClass.None:
                    {
                        // Flat mode: one leaf per well, in the order the service returned them.
                        foreach (jgWellInfo wellinfo in m_wellInfoList)
                        {
                            TreeNode node = new TreeNode(wellinfo.Name);
                            node.Text = wellinfo.Name;
                            // Keeping the jgWellInfo itself as the tag lets ObjTreeNodeClick and
                            // RefreshWellDataStatus use the well without looking it up by name.
                            node.Tag = wellinfo;
                            node.ImageKey = "WELL";
                            node.SelectedImageKey = "WELL";
                            wellListRootNode.Nodes.Add(node);
                        }
                    }
                    break;
                //按完钻时间排
                //按井类型排
                case (int)WellClass.Year:
                case (int)WellClass.Type:
                    {
                        // The two lists are parallel: classWells[i] holds the wells for
                        // className[i].
                        List<string> className = new List<string>();
                        List<List<jgWellInfo>> classWells = new List<List<jgWellInfo>>();
                        // ref is needed because GetClassesAndWells replaces the class list with a
                        // new one, while the well groups are appended to the list passed in.
                        GetClassesAndWells(m_WellClass, m_wellInfoList, ref className, ref classWells);

                        if (className != null && className.Count > 0)
                        {
                            for (int i = 0; i < className.Count; i++)
                            {
                                TreeNode node = new TreeNode(className[i]);
                                node.Text = className[i];
                                // Group folders are tagged NormalNull so that clicking them
                                // disables the type tree like other folders.
                                node.Tag = TargetType.NormalNull;
                                node.ImageKey = "FOLDER";
                                node.SelectedImageKey = "FOLDER";
                                wellListRootNode.Nodes.Add(node);
                                 
                                 foreach (jgWellInfo wellinfo in classWells[i])
                                 {
                                     TreeNode childNode = new TreeNode(wellinfo.Name);
                                     childNode.Text = wellinfo.Name;
                                     childNode.Tag = wellinfo;
                                     childNode.ImageKey = "WELL";
                                     childNode.SelectedImageKey = "WELL";
                                     node.Nodes.Add(childNode);
                                 }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            // In an unmatched mode the folder is returned with no children.
            return wellListRootNode;
        }

        /// <summary>
        /// 获得连井剖面列表
        /// </summary>
        /// <returns></returns>
        private TreeNode GetSectionLineListNode()
        {
            TreeNode sectionLineListRootNode = new TreeNode(_sectionLineListNodeName);
            // Used as the lookup key by RefreshSectionLineList.
            sectionLineListRootNode.Name = _sectionLineListNodeName;
            sectionLineListRootNode.ImageKey = "FOLDER";
            sectionLineListRootNode.SelectedImageKey = "FOLDER";
            sectionLineListRootNode.Tag = TargetType.NormalNull;

            if (m_SectionLineList == null)
            {
                return null;
            }

            foreach(jgWellSectionLine section in m_SectionLineList)
            {
                TreeNode node = new TreeNode(section.SectionLineName);
                node.Text = section.SectionLineName;
                // Section-line nodes are tagged with the enum value, not a data object, so
                // clicking one falls into the disabling branch of ObjTreeNodeClick.
                node.Tag = TargetType.SECTIONLINE;
                node.ImageKey = "SELECTIONLINE";
                node.SelectedImageKey = "SELECTIONLINE";
                sectionLineListRootNode.Nodes.Add(node);
            }
            return sectionLineListRootNode;
        }

        /// <summary>
        /// 得到井的类型或完钻时间
        /// </summary>
        /// <param name="aKind">1完钻时间，2井类型</param>
        /// <param name="aWellInfos">井信息</param>
        /// <param name="aClasses">类型或时间段</param>
        /// <param name="aClassWells">分类后的井</param>
        private void GetClassesAndWells(int aKind, List<jgWellInfo> aWellInfos, ref List<string> aClasses, ref List<List<jgWellInfo>> aClassWells)
        {
            // With a null input both ref lists are left as they were passed in.
            if (aWellInfos == null)
            {
                return;
            }
            //年份
            if (aKind == (int)WellClass.Year)
            {
                // Integer years are tracked separately to test for duplicates, while their string
                // forms become the folder captions.
                List<int> tmpClasses = new List<int>();
                aClasses = new List<string>();
                //得到有哪些类型，用临时变量存储
                for (int i = 0; i < aWellInfos.Count; i++)
                {
                    // Classes appear in first-seen order, not sorted; for example wells typed
                    // "oil", "gas", "oil" give classes ["oil","gas"] and groups [[w1,w3],[w2]],
                    // and years group in the same way.
                    if (tmpClasses.IndexOf(aWellInfos[i].CompletionDate.Year) == -1)
                    {
                        tmpClasses.Add(aWellInfos[i].CompletionDate.Year);
                        aClasses.Add(aWellInfos[i].CompletionDate.Year.ToString());
                    }
                }

                //按照类型，得到相应的井
                for (int i = 0; i < aClasses.Count; i++)
                {
                    List<jgWellInfo> tmpWellInfos = new List<jgWellInfo>();
                    for (int j = 0; j < aWellInfos.Count; j++)
                    {
                        // A well joins a group when its year text starts with the group's year
                        // text.
                        if (aWellInfos[j].CompletionDate.Year.ToString().IndexOf(aClasses[i]) == 0)
                        {
                            tmpWellInfos.Add(aWellInfos[j]);
                        }
                    }
                    // Appended, not assigned, so the caller must pass in an empty list for the
                    // indexes to line up with aClasses.
                    aClassWells.Add(tmpWellInfos);
                }

            }
            //井类型
            else if (aKind == (int)WellClass.Type)
            {
                aClasses = new List<string>();
                for (int i = 0; i < aWellInfos.Count; i++)
                {
                    // Type matching is exact and case-sensitive; a null WellType is a class of its
                    // own.
                    if (aClasses.IndexOf(aWellInfos[i].WellType) == -1)
                    {
                        aClasses.Add(aWellInfos[i].WellType);
                    }
                }
                //使用 类型 对井进行分类
                for (int i = 0; i < aClasses.Count; i++)
                {
                    List<jgWellInfo> tmpWellInfos = new List<jgWellInfo>();
                    for (int j = 0; j < aWellInfos.Count; j++)
                    {
                        if (aWellInfos[j].WellType == aClasses[i])
                        {
                            tmpWellInfos.Add(aWellInfos[j]);
                        }
                    }
                    aClassWells.Add(tmpWellInfos);
                }
            }
        }
        #endregion

        #region 初始化DataType树
        /// <summary>
        /// 初始化DataType类型
        /// </summary>
        private void InitDataType()
        {
            // Rebuilding discards the old nodes, so every type icon returns to DATA_NULL and any
            // earlier data marks are lost.
            m_DataTypeTree.Nodes.Clear();
            // Each configuration line is one group written as "GroupName#items".
            string dataStr = ConfigManager.GetWellDataType();
            if (string.IsNullOrEmpty(dataStr))
            {
                return;
            }
            // Same separator handling as the well records: CRLF and backslash both end a line.
            dataStr = dataStr.Replace("\r\n", "\\");
            string[] dataTypes = dataStr.Split('\\');
            int dataCount = dataTypes.Length;
            for (int i = 0; i < dataCount; i++)
            {
                string tempStr = dataTypes[i];
                string[] tempWellTypes = tempStr.Split('#');
                // Lines without exactly one '#' are skipped, so blank lines and malformed groups
                // produce no node.
                if (tempWellTypes.Length == 2)
                {
                    TreeNode root = new TreeNode(tempWellTypes[0]);
                    root.ImageKey = "DIR";
                    root.SelectedImageKey = "DIR";
                    // Group roots get no Tag; the click and status code treat a null tag as "not a
                    // data type".
                    BuildDataTypeTree(tempWellTypes[1], root);
                    m_DataTypeTree.Nodes.Add(root);
                }
            }
            // Expanding first fires TypeAfterExpand on each group, so they start with the
            // open-folder icon.
            m_DataTypeTree.ExpandAll();
            // Disabled until the user picks a well or the all-wells entry; ObjTreeNodeClick and
            // EnabledTypeTree switch it.
            m_DataTypeTree.Enabled = false;
        }

        private void BuildDataTypeTree(string wellTypes, TreeNode root)
        {
            if (string.IsNullOrEmpty(wellTypes) || root == null)
            {
                return;
            }
            // Items are comma-separated, each holding a type name and a numeric ID separated by a
            // space.
            string[] cells = wellTypes.Split(',');
            foreach (string item in cells)
            {
                string tmp = item;
                tmp = tmp.Trim();
                // Turning the inner space into a comma lets one split give name and ID; for
                // example " Gamma 12" trims to "Gamma 12" and becomes ["Gamma","12"].
                tmp = tmp.Replace(" ", ",");
                string[] tmpCell = tmp.Split(',');
                // A name containing a space, or a double space, gives more than two parts and the
                // item is skipped.
                if (tmpCell.Length == 2)
                {
                    jgDataPropertyType proper = new jgDataPropertyType();
                    proper.Text = tmpCell[0];
                    // The ID stays a string; callers parse it with int.Parse when comparing
                    // against track IDs.
                    proper.ID = tmpCell[1];

                    TreeNode tmpRoot = new TreeNode(tmpCell[0]);
                    // Image index 0 (DATA_NULL) means no data; the status methods switch a leaf to
                    // index 1 (DATA) when the well has it.
                    tmpRoot.ImageKey = "DATA_NULL";
                    tmpRoot.SelectedImageKey = "DATA_NULL";
                    tmpRoot.Tag = proper;
                    root.Nodes.Add(tmpRoot);
                }
            }
        }
        #endregion

        #region 刷新本井已有的数据状态信息
        /// <summary>
        /// 刷新本井已有的数据类型状态信息
        /// </summary>
        public void RefreshDataTypeList()
        {
            //刷新树
            InitDataType();
            // InitDataType leaves the tree disabled, so it is re-enabled when an object is still
            // selected; icons stay reset until the well status is refreshed again.
            if (CurrentObjNode != null)
            {
                EnabledTypeTree(true);
            }
        }

        /// <summary>
        /// 根据Text改变改节点的显示值和改变树列表的节点为高亮和文本内容
        /// </summary>
        /// <param name="text">树节点的Text值</param>
        /// <param name="type">图片替换类型:0原始，1前景图,2高亮</param>
        public void ChangerTypeTreeNodeDataStatus(string text, int type)
        {
            // Any status change enables the type tree, even when text is null.
            if (!m_DataTypeTree.Enabled)
            {
                //开启树
                EnabledTypeTree(true);
            }

            // Text is only compared in the Fore and Light cases; Origin resets every leaf
            // regardless of it.
            if (text == null)
            {
                return;
            }
            //查询树
            TreeNodeCollection nodes = m_DataTypeTree.Nodes;
            foreach (TreeNode node in nodes)
            {
                // Group roots have children and are handled by the recursive helper; leaves at the
                // top level are handled inline with the same rules.
                if (node.Nodes.Count > 0) //判断是否还有子节点
                {
                    ChangerTypeChildNode(text, node, type);
                }
                else
                {
                    switch (type)
                    {
                        // Origin resets the leaf to image 0 (DATA_NULL), so RefreshWellDataStatus
                        // uses it to clear all marks before setting new ones.
                        case (int)TextType.Origin: //原始
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            break;
                        case (int)TextType.Fore:   //前景图
                            // Fore marks matching leaves with image 1 (DATA); every leaf with that
                            // text is marked, not just the first.
                            if (node.Text == text)
                            {
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                            }
                            break;
                        case (int)TextType.Light: //高亮
                            if (node.Text == text)
                            {
                                // Light selects the match and makes it the current type, so
                                // CurrentDataType and CurrentDataTypeID follow it.
                                m_DataTypeTree.SelectedNode = node;
                                m_TypeSelected = node;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 显示树节点
        /// </summary>
        /// <param name="text"></param>
        /// <param name="root"></param>
        /// <param name="type"></param>
        private void ChangerTypeChildNode(string text, TreeNode root, int type)
        {
            // Recursive twin of the text-based loop above, applying the same three cases at any
            // depth.
            if (text == null || root == null)
            {
                return;
            }

            // Nodes with children are descended into; only leaves are changed.
            foreach (TreeNode node in root.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    ChangerTypeChildNode(text, node, type);
                }
                else
                {
                    switch (type)
                    {
                        case (int)TextType.Origin: //原始
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            break;
                        case (int)TextType.Fore:   //前景图
                            if (node.Text == text)
                            {
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                            }
                            break;
                        case (int)TextType.Light: //高亮
                            if (node.Text == text)
                            {
                                m_DataTypeTree.SelectedNode = node;
                                m_TypeSelected = node;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据Text和ID改变改节点的显示值和改变树列表的节点为高亮和文本内容
        /// </summary>
        /// <param name="id">树节点的ID值</param>
        /// <param name="type">图片替换类型:0原始，1前景图</param>
        public void ChangerTypeTreeNodeDataStatus(int id, int type)
        {
            // Negative IDs are ignored; CurrentDataTypeID uses -1 for "none".
            if (id < 0)
            {
                return;
            }
            //查询树
            TreeNodeCollection nodes = m_DataTypeTree.Nodes;
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0) //判断是否还有子节点
                {
                    if (ChangerTypeChildNode(id, node, type))
                    {
                        break;
                    }
                }
                else
                {
                    // Top-level leaves without a tag are skipped; a tag of another type would
                    // throw InvalidCastException.
                    jgDataPropertyType aProper = (jgDataPropertyType)node.Tag;
                    // Matching is numeric, so an ID written as "012" matches 12, and a non-numeric
                    // ID throws FormatException.
                    if (aProper != null && id == int.Parse(aProper.ID))
                    {
                        switch (type)
                        {
                            case (int)TextType.Origin: //原始
                                // In this overload Origin sets the DATA icon (index 1), marking
                                // the type as present for the well; this is the opposite of the
                                // text overload, where Origin clears it.
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                                break;
                            case (int)TextType.Fore:   //前景图
                                {
                                    // Fore selects the leaf and makes it the current type instead
                                    // of changing its icon.
                                    m_DataTypeTree.SelectedNode = node;
                                    m_TypeSelected = node;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 显示树节点
        /// </summary>
        /// <param name="text"></param>
        /// <param name="root"></param>
        /// <param name="type"></param>
        private bool ChangerTypeChildNode(int id, TreeNode root, int type)
        {
            // Recursive twin of the ID-based loop, applying the same cases to every matching leaf
            // under root.
            if (id < 0 || root == null)
            {
                return false;
            }
            foreach (TreeNode node in root.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    ChangerTypeChildNode(id, node, type);
                }
                else
                {
                    // Leaves in the type tree always carry a jgDataPropertyType from
                    // BuildDataTypeTree.
                    jgDataPropertyType aProper = (jgDataPropertyType)node.Tag;
                    if (aProper != null && id == int.Parse(aProper.ID))
                    {
                        switch (type)
                        {
                            case (int)TextType.Origin: //原始
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                                break;
                            case (int)TextType.Fore:   //前景图
                                {
                                    m_DataTypeTree.SelectedNode = node;
                                    m_TypeSelected = node;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 收起引发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjAfterCollapse(object sender, TreeViewEventArgs e)
        {
            int level = e.Node.Level;
            // Level 0 is the work-area root, which keeps its WORKAREA icon; deeper nodes switch
            // between closed and open folder icons.
            if (level > 0)
            {
                e.Node.ImageKey = "FOLDER";
                e.Node.SelectedImageKey = "FOLDER";
            }
        }

        /// <summary>
        /// 展开引发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjAfterExpand(object sender, TreeViewEventArgs e)
        {
            int level = e.Node.Level;
            if (level > 0)
            {
                e.Node.ImageKey = "FOLDER_OP";
                e.Node.SelectedImageKey = "FOLDER_OP";
            }
        }

        private void TypeAfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Only group roots have children in the type tree, so only they collapse and expand.
            e.Node.ImageKey = "DIR";
            e.Node.SelectedImageKey = "DIR";
        }

        private void TypeAfterExpand(object sender, TreeViewEventArgs e)
        {
            // Open-group icon, paired with DIR in TypeAfterCollapse.
            e.Node.ImageKey = "DIR_OP";
            e.Node.SelectedImageKey = "DIR_OP";
        }
        #endregion

        #region Click 节点点击处理
        /// <summary>
        /// 节点单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjTreeNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click only stores the node and may show the close menu; it does not change
            // the selection or raise DataCtrlChange.
            if (e.Button == MouseButtons.Right)
            {
                //获取当前节点
                _currCloseWellData = e.Node;

                // Each tab page is expected to host an frmXData; the menu is offered only when a
                // page shows data for a well with this node's text.
                if(m_tabMain.TabPages.Count>0)
                {
                    //遍历测窗点中的标签,判断是否带有 井数据信息
                    for (int i = m_tabMain.TabPages.Count - 1; i >= 0; i--)
                    {
                        // A page whose Control is not an frmXData makes this cast throw
                        // InvalidCastException.
                        frmXData aForm = (frmXData)m_tabMain.TabPages[i].Control;
                        if (string.Equals(aForm.WellName, _currCloseWellData.Text))
                        {
                            // Bottom-right corner of the node in tree coordinates; bounds X=20,
                            // Y=40, W=60, H=16 give (80, 56).
                            Point point = new Point(e.Node.Bounds.X + e.Node.Bounds.Width, e.Node.Bounds.Y + e.Node.Bounds.Height);

                            if (e.Node != null)
                            {
                                this.contextCloseWellData.Show(m_DataObjTree, point);
                            }
                        }
                    }
                }
                return;
            }

            // On a left click the tag decides three outcomes: a well enables the type tree, the
            // all-wells entry disables it but stays selected, anything else disables it and clears
            // the selection.
            TreeNode node = e.Node;
            if (node == null)
            {
                m_TreeSelected = null;
                EnabledTypeTree(false);
                return;
            }
            // Enables the tree directly instead of calling EnabledTypeTree, so the type tree keeps
            // its selected node when moving between wells.
            if (node.Tag is jgWellInfo || node.Tag is jgDataPropertyType)
            {
                m_DataTypeTree.Enabled = true;
                m_TreeSelected = node;
            }
            else if (node.Tag.Equals(TargetType.ALLWELL))
            {
                // EnabledTypeTree also clears the type tree's selection.
                EnabledTypeTree(false);
                m_TreeSelected = node;
            }
            else
            {
                // Root, folders and section lines are not data objects, so CurrentObjNode becomes
                // null.
                EnabledTypeTree(false);
                m_TreeSelected = null;
            }

            // Icons are reloaded only when the clicked node is not already the tree's selected
            // node; RefreshWellDataStatus ignores tags that are not wells.
            if (m_TreeSelected != null && !node.IsSelected)
            {
                RefreshWellDataStatus(m_TreeSelected.Tag);
            }
            // Raised for every left click on a node, whatever branch was taken, with the TreeView
            // as sender.
            if (mDataCtrlChange != null)
            {
                mDataCtrlChange(sender);
            }
        }

        /// <summary>
        /// 刷新本井已经存在的的数据信息
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshWellDataStatus(object obj)
        {
            // The all-wells entry passes an enum tag, so it returns here and leaves the icons as
            // they were.
            jgWellInfo aWellInfo = obj as jgWellInfo;
            if (aWellInfo == null)
            {
                return;
            }
            // The text overload with Origin clears every leaf to DATA_NULL; the well name only
            // serves as a non-null argument.
            ChangerTypeTreeNodeDataStatus(aWellInfo.Name, (int)TextType.Origin);

            // Track IDs are cached on the well; the service is asked only while the cache is
            // empty, so a well that has no data is queried again on each later call.
            if (aWellInfo.TrackDataCollect.Count < 1)
            {
                aWellInfo.TrackDataCollect.Clear();
                DataServiceManager.CreateService().GetWellTrackDataList(aWellInfo.Name, ref aWellInfo.TrackDataCollect);
            }
            // Each ID the well has marks its type leaf with the DATA icon; IDs above int.MaxValue
            // wrap to negative on the cast and are then ignored.
            foreach (UInt32 item in aWellInfo.TrackDataCollect)
            {
                ChangerTypeTreeNodeDataStatus((int)item, (int)TextType.Origin);
            }
        }
        /// <summary>
        /// 刷新本井已经存在的的数据信息
        /// </summary>
        /// <param name="obj"></param>
        public void RefreshDataStatusByName(string wellName)
        {
            // Unlike RefreshWellDataStatus, this always reloads the track list, so callers use it
            // after a well's data has changed.
            jgWellInfo aWellInfo = GetWellInfoByName(wellName);
            if (aWellInfo == null)
            {
                return;
            }
            ChangerTypeTreeNodeDataStatus(aWellInfo.Name, (int)TextType.Origin);
            // Clearing first discards the cached IDs so the service result replaces them instead
            // of being appended.
            aWellInfo.TrackDataCollect.Clear();
            DataServiceManager.CreateService().GetWellTrackDataList(aWellInfo.Name, ref aWellInfo.TrackDataCollect);
            foreach (UInt32 item in aWellInfo.TrackDataCollect)
            {
                ChangerTypeTreeNodeDataStatus((int)item, (int)TextType.Origin);
            }
        }

        /// <summary>
        /// 类型节点单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TypeTreeNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                //设置关闭当前操作按钮相关信息
                jgDataPropertyType aProper = (jgDataPropertyType)e.Node.Tag;
                // Group roots have no tag and get no menu; a leaf's ID is stored before the tabs
                // are checked.
                if (aProper == null)
                {
                    return;
                }
                // Kept even if no tab matches, so currCloseDataType reflects the last
                // right-clicked type.
                _currCloseDataType = aProper.ID;

                //取消当前操作按钮相关信息，将tabpage标签中封装含有当前DATATYPE的标签取消

                if (m_tabMain.TabPages.Count > 0)
                {
                    //遍历测窗点中的标签,判断是否带有 井数据信息
                    for (int i = m_tabMain.TabPages.Count - 1; i >= 0; i--)
                    {
                        frmXData aForm = (frmXData)m_tabMain.TabPages[i].Control;
                        // FeatureID is compared as text with the stored ID string, so "12" matches
                        // 12 but "012" does not.
                        if (string.Equals(aForm.FeatureID.ToString(), _currCloseDataType))
                        {
                            Point point = new Point(e.Node.Bounds.X + e.Node.Bounds.Width, e.Node.Bounds.Y + e.Node.Bounds.Height);
                            if (e.Node != null)
                            {
                                this.contextCloseDataType.Show(m_DataTypeTree, point);
                            }
                        }
                    }
                }
                return;
            }
            TreeNode node = e.Node;
            if (node == null)
            {
                return;
            }
            // Clicking a group root clears the current type, so CurrentDataTypeID becomes -1.
            if (node.Tag == null)
            {
                m_TypeSelected = null;
            }
            else
            {
                m_TypeSelected = node;
            }
            // Raised with the type TreeView as sender, letting subscribers tell which tree
            // changed.
            if (mDataCtrlChange != null)
            {
                mDataCtrlChange(sender);
            }
        }
        #endregion

        #region Find 查找与设置访问
        /// <summary>
        /// 查询树节点
        /// </summary>
        /// <param name="text"></param>
        public void FindTreeNode(string text)
        {
            // Selects every object-tree leaf whose text equals text and refreshes the type icons
            // for it.
            if (text == null)
            {
                return;
            }
            //查询树
            TreeNodeCollection nodes = m_DataObjTree.Nodes;
            // The root always has children, so the search goes through the recursive helper;
            // folder nodes are never matched, only leaves.
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0) //判断是否还有子节点
                {
                    FindTreeChildNode(text, node);
                }
                else
                {
                    // The search does not stop at the first hit; with two leaves of the same text
                    // the later one ends up selected.
                    if (node.Text == text && !node.IsSelected)
                    {
                        m_DataObjTree.SelectedNode = node;
                        m_TreeSelected = node;
                        RefreshWellDataStatus(m_TreeSelected.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// 查询树节点
        /// </summary>
        /// <param name="text"></param>
        private void FindTreeChildNode(string text, TreeNode root)
        {
            if (text == null || root == null)
            {
                return;
            }

            // Depth-first walk over all descendants, matching leaves by exact text.
            foreach (TreeNode node in root.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    FindTreeChildNode(text, node);
                }
                else
                {
                    // Skipping the already selected node avoids reloading its status, and each new
                    // match goes through RefreshWellDataStatus, which acts only on well tags.
                    if (node.Text == text && !node.IsSelected)
                    {
                        m_DataObjTree.SelectedNode = node;
                        m_TreeSelected = node;
                        RefreshWellDataStatus(m_TreeSelected.Tag);
                    }
                }
            }
        }
        /// <summary>
        /// 设置Tree访问属性
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public void EnabledTypeTree(bool ret)
        {
            // The selection is cleared before changing Enabled; m_TypeSelected is left as it was,
            // so CurrentDataNode still reports the last chosen type.
            m_DataTypeTree.SelectedNode = null;
            m_DataTypeTree.Enabled = ret;
        }

        /// <summary>
        /// 通过井名称得到井的相关信息
        /// </summary>
        /// <param name="wellname"></param>
        /// <returns></returns>
        public jgWellInfo GetWellInfoByName(string wellname)
        {
            jgWellInfo aStruct = null;
            if (string.IsNullOrEmpty(wellname))
            {
                return aStruct;
            }
            // Linear scan over the cached wells with exact, case-sensitive names; the last match
            // wins and null means not found.
            foreach (jgWellInfo item in m_wellInfoList)
            {
                if (item.Name == wellname)
                {
                    aStruct = item;
                }
            }
            return aStruct;
        }
        #endregion

        /// <summary>
        /// Subscribers are expected to read currCloseWellData, which the right-click that opened
        /// this menu has already set.
        /// </summary>
        private void tsCloseWellData_Click(object sender, EventArgs e)
        {
            //关闭本井数据
            if (mWellDataCloseChange != null)
            {
                mWellDataCloseChange(sender);
            }
        }

        /// <summary>
        /// Subscribers read currCloseDataType, the ID stored by the right-click in
        /// TypeTreeNodeClick.
        /// </summary>
        private void tsCloseDataType_Click(object sender, EventArgs e)
        {
            //关闭当前数据页面
            if (mDataTypeCloseChange != null)
            {
                mDataTypeCloseChange(sender);
            }
        }

    }
}
