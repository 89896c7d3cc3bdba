/*
 * Builds a C# MonoBehaviour or a Lua module that looks up the UI objects under a target transform,
 * and writes it to disk after backing up the previous file. CreateAutoClass turns every
 * underscore-named Image, Text, Button, Toggle and layout group into a UIObjInfo entry. Three
 * passes then reshape the list: paths are split into chains of GameObject node entries, nodes with
 * few children are folded back into their children's paths, and entries are regrouped by parent.
 * The static fields hold one run's state and are reset when a run starts. The final list order is
 * the order of the emitted lookup lines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System.Text; 


//生成代码的类型
public enum enCreateCodeType
{
    CSharpCode,
    LuaCode,
}

public static class CreateUICodeAuto
{
    /// <summary>
    /// Cleaned field names taken so far in this run; a name already present gets a numeric suffix
    /// in AddUIObjPathInfo instead of being added again.
    /// </summary>
    static List<string> m_listFieldName = null;
    /// <summary>
    /// Maps a node's field name to the root it hangs from, so OptimizeUIObjPath can reuse a node
    /// when another entry passes through the same parent under the same root.
    /// </summary>
    private static Dictionary<string, string> m_dicUIObjNode;
    /// <summary>
    /// Count of node entries created in this run and the index where the next one is inserted,
    /// which keeps nodes ahead of component entries during OptimizeUIObjPath.
    /// </summary>
    private static int m_nTransformCount;        //父节点个数

    /// <summary>
    /// A node with fewer direct children than this (three or fewer) is dropped by
    /// CombineNodeByNMinChildNode, and its path is prefixed onto its children's paths.
    /// </summary>
    private const int NMinChildNode = 4;
    private const string NodeTypeName = "GameObject";
    /// <summary>
    /// Root name for entries directly under the generated script's own object; it is written
    /// verbatim, naming the gameObject member in C# and the gameObject local in Lua.
    /// </summary>
    private const string RootStr = "gameObject";


    public static void CreateAutoClass(enCreateCodeType createCodeType, string stCreateCodeFilePath, Transform transTarget, string stClassName)
    {
        List<UIObjInfo> listUIObjInfo = new List<UIObjInfo>();
        m_listFieldName = new List<string>();
        m_dicUIObjNode = new Dictionary<string, string>();
        m_nTransformCount = 0;

        //Set Path
        Image[] arrImage = transTarget.GetComponentsInChildren<Image>(true);
        // Each component type is scanned separately, inactive objects included, so an
        // underscore-named object with both an Image and a Button yields two entries, the second
        // with a suffixed name.
        string stUtype = "Image";
        SetUIObjPathInfo(listUIObjInfo, arrImage, stUtype);
        Text[] arrText = transTarget.GetComponentsInChildren<Text>(true);
        stUtype = "Text";
        SetUIObjPathInfo(listUIObjInfo, arrText, stUtype);
        Button[] arrButton = transTarget.GetComponentsInChildren<Button>(true);
        stUtype = "Button";
        SetUIObjPathInfo(listUIObjInfo, arrButton, stUtype);
        Toggle[] arrToggle = transTarget.GetComponentsInChildren<Toggle>(true);
        stUtype = "Toggle";
        SetUIObjPathInfo(listUIObjInfo, arrToggle, stUtype);

        VerticalLayoutGroup[] arrLGVertical = transTarget.GetComponentsInChildren<VerticalLayoutGroup>(true);
        HorizontalLayoutGroup[] arrLGHorizontal = transTarget.GetComponentsInChildren<HorizontalLayoutGroup>(true);
        GridLayoutGroup[] arrLGGrid = transTarget.GetComponentsInChildren<GridLayoutGroup>(true);
        // The three layout group kinds are copied into one array, vertical first, then horizontal,
        // then grid, so they share the LayoutGroup type name and duplicate suffixes index the
        // combined array.
        int nLayoutCount = arrLGVertical.Length + arrLGHorizontal.Length + arrLGGrid.Length;
        LayoutGroup[] arrLayout = new LayoutGroup[nLayoutCount];
        for (int i = 0; i < arrLGVertical.Length; ++i)
        {
            arrLayout[i] = arrLGVertical[i];
        }
        for (int i = 0; i < arrLGHorizontal.Length; ++i)
        {
            int nStart = arrLGVertical.Length;
            arrLayout[nStart + i] = arrLGHorizontal[i];
        }
        for (int i = 0; i < arrLGGrid.Length; ++i)
        {
            int nStart = arrLGVertical.Length + arrLGHorizontal.Length;
            arrLayout[nStart + i] = arrLGGrid[i];
        }
        stUtype = "LayoutGroup";
        SetUIObjPathInfo(listUIObjInfo, arrLayout, stUtype);

        // The order matters: OptimizeUIObjPath leaves every path one segment long,
        // CombineNodeByNMinChildNode works on the nodes it made, and SameParentInTogether orders
        // what remains.
        OptimizeUIObjPath(listUIObjInfo);           // 去掉一级子节点
        CombineNodeByNMinChildNode(listUIObjInfo);  // 子节点个数少于Nnum个，父节点去掉，直接将路径加入子节点
        listUIObjInfo = SameParentInTogether(listUIObjInfo);

        if (createCodeType == enCreateCodeType.CSharpCode)
        {
            CreateCSharpCode(stCreateCodeFilePath, stClassName, listUIObjInfo);
        }
        else
        {
            CreateLuaCode(stCreateCodeFilePath, stClassName, listUIObjInfo);
        }
    }

    /// <summary>
    /// Keeps only components whose object name starts with an underscore; the loop index i becomes
    /// the suffix if the cleaned name is already taken.
    /// </summary>
    private static void SetUIObjPathInfo(List<UIObjInfo> listUIObjInfo, Component[] transUIObjs, string stUIObjType)
    {
        for (int i = 0; i < transUIObjs.Length; ++i)
        {
            Transform t = transUIObjs[i].transform;
            if (!t.name.StartsWith("_"))
                continue;
            string path = GetUIObjPath(t);
            // Spaces become underscores before RemoveUnLegalChar strips parentheses, so '_Item
            // (1)' ends as '_Item_1'.
            string stFieldName = t.name.Replace(" ", "_");
            AddUIObjPathInfo(listUIObjInfo, stUIObjType, i, stFieldName, path);
        }
    }

    /// <summary>
    /// On a name clash the index is appended: a Button '_Ok' at index 3, after an Image '_Ok',
    /// becomes '_Ok3'.
    /// </summary>
    private static UIObjInfo AddUIObjPathInfo(List<UIObjInfo> listUIObjInfo, string stUIObjType, int nIndex, string stFieldName, string stUIObjPath, string stRootUIObjName = RootStr)
    {
        UIObjInfo uiInfo = new UIObjInfo();
        uiInfo.stUIObjPath = stUIObjPath;
        uiInfo.stFieldName = RemoveUnLegalChar(stFieldName);
        if (m_listFieldName.Contains(uiInfo.stFieldName))
        {
            uiInfo.stFieldName = uiInfo.stFieldName + (nIndex).ToString();
        }
        else
        {
            m_listFieldName.Add(uiInfo.stFieldName);
        }
        uiInfo.stUIObjType = stUIObjType;
        uiInfo.stRootUIObjName = stRootUIObjName;
        // Node entries go into the front block and components go to the end; OptimizeUIObjPath
        // relies on this when it inserts nodes while iterating the same list.
        if (stUIObjType == NodeTypeName)
        {
            listUIObjInfo.Insert(m_nTransformCount, uiInfo);
            ++m_nTransformCount;
        }
        else
        {
            listUIObjInfo.Add(uiInfo);
        }
        return uiInfo;
    }

    /// <summary>
    /// Builds the slash path up to, but excluding, the topmost ancestor, stopping when the parent's
    /// name equals the root's name. For Canvas/Panel/Bg/_Icon it returns 'Panel/Bg/_Icon', wherever
    /// transTarget sits in that chain.
    /// </summary>
    private static string GetUIObjPath(this Transform transform)
    {
        string stUIPath = transform.name;
        while (transform.parent.name != transform.root.name)
        {
            stUIPath = string.Format("{0}/{1}", transform.parent.name, stUIPath);
            transform = transform.parent;
        }
        return stUIPath;
    }

    private static string RemoveUnLegalChar(string stOriginalChar)
    {
        stOriginalChar = stOriginalChar.Replace(" ", string.Empty);    //去掉空格
        stOriginalChar = stOriginalChar.Replace("(", string.Empty);    //去掉左括号
        stOriginalChar = stOriginalChar.Replace(")", string.Empty);    //去掉右括号
        stOriginalChar = stOriginalChar.Replace("（", string.Empty);    //去掉左括号
        stOriginalChar = stOriginalChar.Replace("）", string.Empty);    //去掉右括号

        return stOriginalChar;
    }

    //删除倒数第二层父节点，一次一级
    private static void OptimizeUIObjPath(List<UIObjInfo> listUIObjInfo)
    {
        // Each pass moves the first segment of every multi-segment path into a GameObject node
        // entry, re-roots the entry on that node, and recurses until no path has a slash. Trace
        // for '_x' at 'P/Q/_x' under gameObject: node P goes in at index 0, and the entry shifts
        // to 1 with path 'Q/_x' and root P. The loop meets it again and node Q goes in at 1,
        // leaving path '_x' with root Q. The next pass changes nothing.
        bool bIsOptimize = false;
        for (int i = 0; i < listUIObjInfo.Count; ++i)
        {
            UIObjInfo uiObjInfo = listUIObjInfo[i];
            string stUIObjPath = uiObjInfo.stUIObjPath;
            string[] arr = stUIObjPath.Split('/');
            if (arr.Length > 1)
            {
                bIsOptimize = true;
                string stParentName = arr[0];
                // Reuses a node of this name already made under the same root, so a second entry
                // 'P/Q/_y' under gameObject attaches to the existing P and then Q.
                if (m_dicUIObjNode.ContainsKey(stParentName) && uiObjInfo.stRootUIObjName == m_dicUIObjNode[stParentName])   //判断是否产生了横向父子节点，去重
                {
                    uiObjInfo.stRootUIObjName = stParentName;
                }
                else
                {
                    string stOldFieldName = uiObjInfo.stRootUIObjName;
                    // The new node is inserted before the current entry, pushing it to i + 1,
                    // where the loop meets it again to peel off its next segment.
                    UIObjInfo newUIInfo = AddUIObjPathInfo(listUIObjInfo, NodeTypeName, i, stParentName, arr[0], stOldFieldName);
                    uiObjInfo.stRootUIObjName = newUIInfo.stFieldName;

                    m_dicUIObjNode[newUIInfo.stFieldName] = newUIInfo.stRootUIObjName;   //将父子关系加入字典
                }
                uiObjInfo.stUIObjPath = arr[1];
                for (int j = 2; j < arr.Length; ++j)
                {
                    uiObjInfo.stUIObjPath = string.Format("{0}/{1}", uiObjInfo.stUIObjPath, arr[j]);
                }
            }
        }
        if (bIsOptimize)
        {
            OptimizeUIObjPath(listUIObjInfo);
        }
    }

    //合并子节点个数少的父节点
    private static void CombineNodeByNMinChildNode(List<UIObjInfo> listUIObjInfo)
    {
        // For each node entry in list order, counts the entries rooted on it. With fewer than
        // NMinChildNode, each child is re-rooted on the node's own root and prefixed with the
        // node's path, and then the node is removed. Example: node Bg under gameObject with
        // '_Icon' and '_Name' becomes those two entries under gameObject, with paths 'Bg/_Icon'
        // and 'Bg/_Name'.
        int nChildCount = 0;        //找出子节点个数少于Nnum个得父节点
        List<int> nListChildIndex = new List<int>();
        for (int i = 0; i < listUIObjInfo.Count; ++i)    //指向字段名
        {
            UIObjInfo parentObjInfo = listUIObjInfo[i];
            if (parentObjInfo.stUIObjType != NodeTypeName)
            {
                continue;
            }
            nChildCount = 0;
            nListChildIndex.Clear();
            for (int j = 0; j < listUIObjInfo.Count; ++j)     //指向父节点
            {
                UIObjInfo childObjInfo = listUIObjInfo[j];
                if (parentObjInfo.stFieldName == childObjInfo.stRootUIObjName)
                {
                    ++nChildCount;
                    nListChildIndex.Add(j);
                }
            }
            if (nChildCount < NMinChildNode)
            {
                for (int k = 0; k < nListChildIndex.Count; ++k)
                {
                    int nCurIndex = nListChildIndex[k];
                    UIObjInfo child = listUIObjInfo[nCurIndex];
                    // An outer node is created, and so listed, before the nodes inside it, so
                    // prefixes stack: after P is folded, Q's path is 'P/Q', and folding Q then
                    // gives 'P/Q/_x'.
                    child.stRootUIObjName = parentObjInfo.stRootUIObjName;
                    child.stUIObjPath = string.Format("{0}/{1}", parentObjInfo.stUIObjPath, child.stUIObjPath);
                }
                // Removal moves the next entry into index i, hence the decrement; the child
                // indexes above are used before this removal, so they are still valid.
                listUIObjInfo.RemoveAt(i);
                --i;    //此时i指向同层下一个物体，所以需要减一
            }
        }
    }

    //将同父节点的物体放到一起
    private static List<UIObjInfo> SameParentInTogether(List<UIObjInfo> listUIObjInfo)
    {
        // Rebuilds the list so each node is followed by its direct children, and each child node
        // by its own children; after each node the scan restarts at index 0. Example: [P, Q(root
        // P), _a(root Q), _b(root P), _c(root gameObject)] becomes [P, Q, _a, _b, _c].
        List<UIObjInfo> listTmpUIObjInfo = new List<UIObjInfo>();
        int nIndexInitial = 0;
        while (listUIObjInfo.Count > 0)
        {
            // Reached once the scan from index 0 finds no node left; every remaining entry is
            // appended in its current order.
            if (nIndexInitial >= listUIObjInfo.Count)
            {
                listTmpUIObjInfo.AddRange(listUIObjInfo);
                break;
            }
            UIObjInfo parent = listUIObjInfo[nIndexInitial];
            if (parent.stUIObjType != NodeTypeName)
            {
                ++nIndexInitial;
                continue;
            }
            listTmpUIObjInfo.Add(parent);
            listUIObjInfo.RemoveAt(nIndexInitial);
            for (int i = 0; i < listUIObjInfo.Count; ++i)
            {
                UIObjInfo child = listUIObjInfo[i];
                if (parent.stFieldName == child.stRootUIObjName)
                {
                    listTmpUIObjInfo.Add(child);
                    listUIObjInfo.RemoveAt(i);
                    --i;
                    if (child.stUIObjType == NodeTypeName)  //同一个父节点字节点还有子节点
                    {
                        int nIndexChild = i;
                        if (nIndexChild < 0)
                        {
                            nIndexChild = 0;
                        }
                        for (; nIndexChild < listUIObjInfo.Count; ++nIndexChild)
                        {
                            UIObjInfo grandson = listUIObjInfo[nIndexChild];
                            if (child.stFieldName == grandson.stRootUIObjName)
                            {
                                listTmpUIObjInfo.Add(grandson);
                                listUIObjInfo.RemoveAt(nIndexChild);
                                --nIndexChild;
                            }
                        }
                    }
                }
            }
            //由于存在父子节点先后问题，所以每个父节点处理完后都要重头找起来,做此特殊处理时间复杂度会非常大
            nIndexInitial = 0;
        }
        return listTmpUIObjInfo;
    }


    #region Code Create

    private static void CreateCSharpCode(string stCreateCodeFilePath, string className, List<UIObjInfo> listUIObjInfo, string stNameSpace = "")
    {
        if (string.IsNullOrEmpty(stCreateCodeFilePath)) return;
        StringBuilder strContent = new StringBuilder();
        if (!string.IsNullOrEmpty(stNameSpace))
        {
            strContent.AppendFormat(string.Format("namespace {0}\n", stNameSpace));
            strContent.AppendLine("{");
        }

        strContent.AppendLine("\uFEFFusing UnityEngine;");
        strContent.AppendLine("\uFEFFusing UnityEngine.UI;");
        strContent.AppendLine("using System.Collections;");

        strContent.AppendLine(string.Empty);
        
        strContent.AppendFormat("public class {0} : MonoBehaviour\n", className);
        strContent.AppendLine("{");

        // One private field per component entry, named m plus the field name, for example 'private
        // Image       m_Icon;'; node entries get no field.
        for (int i = 0; i < listUIObjInfo.Count; ++i)
        {
            UIObjInfo uiInfo = listUIObjInfo[i];
            if (uiInfo.stUIObjType == NodeTypeName)
            {
                continue;
            }
            strContent.AppendFormat("    private {0}       m{1};\n", uiInfo.stUIObjType, uiInfo.stFieldName);
        }
        strContent.AppendLine("    ");
        strContent.AppendLine("    protected void Awake()");
        strContent.AppendLine("    {");

        // Awake is emitted in list order: a node becomes a local GameObject, and a component is
        // fetched onto its field. A gameObject root is the script's own object, and any other root
        // names a node local that must already be declared in Awake, which is why
        // SameParentInTogether's order matters here.
        for (int i = 0; i < listUIObjInfo.Count; ++i)
        {
            UIObjInfo uiInfo = listUIObjInfo[i];
            if (uiInfo.stUIObjType == NodeTypeName)
            {
                strContent.AppendLine(string.Empty);
                strContent.AppendFormat("\n        {0} {1} = {2}.transform.FindChild(\"{3}\").gameObject;\n", uiInfo.stUIObjType, uiInfo.stFieldName, uiInfo.stRootUIObjName, uiInfo.stUIObjPath);
            }
            else
            {
                strContent.AppendFormat("        m{0} = {1}.transform.FindChild(\"{2}\").GetComponent<{3}>();\n", uiInfo.stFieldName, uiInfo.stRootUIObjName, uiInfo.stUIObjPath, uiInfo.stUIObjType);
            }
        }

        strContent.AppendLine("    }");

        strContent.AppendLine(string.Empty);
        strContent.AppendLine("}");
        if (!string.IsNullOrEmpty(stNameSpace))
        {
            strContent.AppendLine("}");
        }

        string stCreateCodeFilePathName = Path.Combine(stCreateCodeFilePath, className + ".cs");

        // The relative backup folder resolves against the working directory. An old backup is
        // deleted first because File.Copy without overwrite throws when the target exists, so only
        // the version being replaced is kept.
        string backFolder = "uiBack";
        if (!Directory.Exists(backFolder))
        {
            Directory.CreateDirectory(backFolder);
        }
        string backCodeFilePathName = Path.Combine(backFolder, className + ".cs");
        if (File.Exists(backCodeFilePathName))
        {
            File.Delete(backCodeFilePathName);
        }

        if (File.Exists(stCreateCodeFilePathName))
        {
            File.Copy(stCreateCodeFilePathName, backCodeFilePathName);
        }

        File.WriteAllText(stCreateCodeFilePathName, strContent.ToString()); //生成脚本内容
    }

    private static void CreateLuaCode(string stCreateCodeFilePath, string className, List<UIObjInfo> listUIObjInfo)
    {
        if (string.IsNullOrEmpty(stCreateCodeFilePath)) return;
        StringBuilder strContent = new StringBuilder();

        strContent.AppendFormat("--region {0}.lua\n", className);
        strContent.AppendLine("--Date");
        strContent.AppendLine(string.Empty);
        strContent.AppendLine("--标注代码用途");
        strContent.AppendLine(string.Empty);
        //声明类名
        strContent.AppendFormat("{0} = {1}\n", className, "{}");
        strContent.AppendFormat("local this   = {0}\n", className);
        strContent.AppendLine("local transform     = nil               --根目录"); //定义根目录
        strContent.AppendLine("local gameObject    = nil               --界面对象");
        strContent.AppendLine("local mLuaBehaviour = nil              "); 
        strContent.AppendLine(string.Empty);
        strContent.AppendLine(string.Empty);

        strContent.AppendLine("--启动事件--");
        strContent.AppendFormat("function {0}.Awake(obj)\n", className);
        strContent.AppendLine("	gameObject = obj;");
        strContent.AppendLine("	transform  = obj.transform;");
        strContent.AppendLine("    this.Init()");
        strContent.AppendLine("end");

        strContent.AppendLine(string.Empty);

        strContent.AppendLine("--初始化UI");
        strContent.AppendFormat("function {0}.Init()\n", className);


        strContent.AppendLine("    --获取界面相关对象 ");
        strContent.AppendLine("    mLuaBehaviour = transform:GetComponent('LuaBehaviour')    ");

        strContent.AppendLine(string.Empty);
        strContent.AppendLine("    --初始化其他信息");

        for (int i = 0; i < listUIObjInfo.Count; ++i)
        {
            UIObjInfo uiInfo = listUIObjInfo[i];
            if (uiInfo.stUIObjType == "Button")
            {
                strContent.AppendLine(string.Empty);
                // Digits are stripped only in the first argument, so '_Ok3' gives
                // 'mLuaBehaviour:AddClick(this._Ok,this.On_Ok3)'.
                string removeNumberFieldName = System.Text.RegularExpressions.Regex.Replace(uiInfo.stFieldName, @"\d", "");
                strContent.AppendFormat("    mLuaBehaviour:AddClick(this.{0},this.On{1})\n", removeNumberFieldName, uiInfo.stFieldName);
            }
            else if (uiInfo.stUIObjType == "Toggle")
            {
                strContent.AppendLine(string.Empty);

                strContent.AppendLine("    --是否勾选");
                // Entries directly under the panel use the plain gameObject local; others use the
                // node that an earlier Init line stored on the module table.
                string stToggleRoot = uiInfo.stRootUIObjName == RootStr ? RootStr : "this." + uiInfo.stRootUIObjName;
                strContent.AppendFormat("    this.is{0} = PanleFindChildComponent({1},'{2}','{3}').isOn;\n", uiInfo.stFieldName, stToggleRoot, uiInfo.stUIObjPath,uiInfo.stUIObjType);
                strContent.AppendFormat("    --添加On_{0}事件监听\n", uiInfo.stFieldName);
                strContent.AppendFormat("	local Obj{0}Btn = PanleFindChild({1},'{2}')\n", uiInfo.stFieldName, stToggleRoot , uiInfo.stUIObjPath);
                strContent.AppendFormat("    mLuaBehaviour:AddToggle(Obj{0}Btn,this.OnIs{0},{1})\n", uiInfo.stFieldName, "{}");

            }
            else
            {
                // Node entries take this branch too, which stores each node on the module table so
                // later lines can use this.<node> as root.
                if (uiInfo.stRootUIObjName == RootStr)
                {
                    strContent.AppendFormat("    this.{0} = PanleFindChild({1},'{2}');\n", uiInfo.stFieldName, uiInfo.stRootUIObjName, uiInfo.stUIObjPath);
                }
                else
                {
                    strContent.AppendFormat("    this.{0} = PanleFindChild(this.{1},'{2}');\n", uiInfo.stFieldName, uiInfo.stRootUIObjName, uiInfo.stUIObjPath);
                }
            }
        }

        strContent.AppendLine("end");
        //打开界面
        strContent.AppendLine();
        strContent.AppendLine("-- 打开界面");
        strContent.AppendFormat("function {0}.Show()\n", className);
        // Every 'Panel' is removed from the class name for the enum member, so 'BagPanel' yields
        // 'UIManager.Show(PanelEnum.Bag,BagPanel.OnShown)'.
        strContent.AppendFormat("    UIManager.Show(PanelEnum.{0},{1}.OnShown)\n", className.Replace("Panel",string.Empty), className);
        strContent.AppendLine("end");
        strContent.AppendLine();

        strContent.AppendLine("-- 打开界面后回调");
        strContent.AppendFormat("function {0}.OnShown()\n", className);
        strContent.AppendLine();
        strContent.AppendLine("end");
        strContent.AppendLine(string.Empty);
        strContent.AppendLine("--销毁自身");
        strContent.AppendFormat("function {0}.OnDestroy()\n", className);
        strContent.AppendLine("    transform   = nil");
        strContent.AppendLine("    gameObject  = nil");
        strContent.AppendLine("    mLuaBehaviour  = nil");
        strContent.AppendLine("end");
        strContent.AppendLine(string.Empty);
        // One empty handler stub is generated per Button, named On plus the field name, as the
        // AddClick line above binds it.
        for (int i = 0; i < listUIObjInfo.Count; ++i)
        {
            UIObjInfo uiInfo = listUIObjInfo[i];
            if (uiInfo.stUIObjType == "Button")
            {
                strContent.AppendFormat("--{0}事件\n", uiInfo.stFieldName);
                strContent.AppendFormat("function {0}.On{1}(go)\n", className, uiInfo.stFieldName);
                strContent.AppendLine(string.Empty);
                strContent.AppendLine("end");
                strContent.AppendLine(string.Empty);
            }
        }
        strContent.AppendLine("--endregion");

        // The backup is handled as in CreateCSharpCode, using the .lua name in the same uiBack
        // folder.
        string stCreateCodeFilePathName = Path.Combine(stCreateCodeFilePath, className + ".lua");
        string backFolder = "uiBack";
        if (!Directory.Exists(backFolder))
        {
            Directory.CreateDirectory(backFolder);
        }
        string backCodeFilePathName = Path.Combine(backFolder, className + ".lua");
        if (File.Exists(backCodeFilePathName))
        {
            File.Delete(backCodeFilePathName);
        }

        if (File.Exists(stCreateCodeFilePathName))
        {
            File.Copy(stCreateCodeFilePathName, backCodeFilePathName);
        }
        File.WriteAllText(stCreateCodeFilePathName, strContent.ToString()); //生成脚本内容
    }


    #endregion
}
