/*
 * Keeps a small pool of cloned cells inside a scrolling container, so that a long list of items
 * numbered from 1 can be shown with only as many cells as cover the mask plus three. The caller
 * passes the cell prefab to LoadPrefab and registers an item-filling callback, then calls
 * SetmaxIndex. That call measures the mask and prefab, builds or repositions the pool and fills
 * the cells from item 1. While the MCScrollRect moves, WrapContent jumps each cell that has left
 * the view over to the opposite end, gives it a new item number and grows or shrinks the container
 * by one row. After a drag ends, FixedUpdate waits for more than 0.1 seconds without scroll
 * changes, then calls UpdateCurrentPanel to refill every cell from its position. With
 * ListHasToggle set, cells below the switched-on toggle have their first child pushed down, and
 * OnPanelBack rebuilds the layout around a given item.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using LuaInterface;

public class MCLoopDrag : MonoBehaviour
{
    /// <summary>
    /// Chooses the scroll axis. Horizontal lays cells out left to right along +x, and Vertical lays
    /// them out top to bottom along -y, so a later item always has a smaller local y.
    /// </summary>
    public enum ArrangeType
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Read by every layout and wrap step, so change it only before calling SetmaxIndex; cells
    /// already placed for the other axis are not moved back.
    /// </summary>
    public ArrangeType arrangeType;


    /// <summary>
    /// When true, every cell must contain a child at the path "ItemInfo/XiaLaToggle" with a Toggle
    /// on it, and must have at least one direct child to offset, because the toggle code looks
    /// these up without null checks.
    /// </summary>
    public bool ListHasToggle = false;
    /// <summary>
    /// Applied as a negative anchored y to the first child of each cell that lies below the cell
    /// whose toggle is on; cells at or above it get 0.
    /// </summary>
    public float deltaMove = 120; //list中toggle的Y轴偏移量
    
    Vector2 maskSize;
    float maskHeight;
    float maskWidth;
    public GameObject mask;
    GameObject prefab;
    LuaFunction mUpdateItem;
    Action<GameObject, int> mCallBackFun;
    /// <summary>
    /// Lowest item number a recycled cell may take; item numbers passed to the callbacks start at
    /// 1.
    /// </summary>
    int minIndex = 1;  //最小值
    float cell_x;
    float cell_y;

    /// <summary>
    /// Set by SetStartPosition to half the mask length plus one step plus one more spacing. With a
    /// mask 600 wide, cells 100 wide and spacing 20, the step is 120 and extents is 300 + 120 + 20
    /// = 440. A cell whose centre is farther than this from the mask centre counts as out of view.
    /// </summary>
    float extents;

    /// <summary>
    /// After SetInitParameters these hold world-space points. WrapContent converts them into
    /// container space on each scroll and uses only [0] and [3] to find the view centre.
    /// </summary>
    Vector3[] maskCorners = new Vector3[4];

    // Mask 4 Conners. LeftTop, RightTop, LeftBottom, RightBottom

    public GameObject container;
    /// <summary>
    /// Fetched from this same GameObject on the first SetInitParameters call; its onValueChanged
    /// and onEndDrag drive WrapContent and the settle timer.
    /// </summary>
    MCScrollRect mScroll;
    /// <summary>
    /// Gap added after each cell. One row or column therefore takes cell size + spacing, which is
    /// the step used in every position and size formula below.
    /// </summary>
    public float spacing;
    RectTransform containerRT;
    /// <summary>
    /// Pooled cell transforms in creation order. Recycling moves them but never reorders this list,
    /// so list order matches visual order only after SetStartPosition or OnPanelBack.
    /// </summary>
    List<Transform> mChild = new List<Transform>();

    /// <summary>
    /// Total number of items. Indices 1..maxIndex are valid and the container is sized from it.
    /// </summary>
    int maxIndex;  // 最大值
    // The number of children that make up the list
    int ChildCount;

    /// <summary>
    /// -1 means no item is marked. ReSetAll clears it only when asked with the same index.
    /// </summary>
    int ToggleIndex = -1;  //在因为某种原因重新恢复了数据的时候，选中的条目序列
    /// <summary>  
    /// 传入lua方法  
    /// </summary>  
    /// <param name="luaF"></param>  
    public void AddUpdateItemInfo(LuaFunction luaF)
    {
        // Replaces any earlier Lua callback. The C# overload below keeps its own field, so both
        // can be set and both run on every refill.
        mUpdateItem = luaF;
    }
    /// <summary>  
    /// 传入C#方法  
    /// </summary>  
    /// <param name="updateFunc"></param>  
    internal void AddUpdateItemInfo(Action<GameObject, int> updateFunc)
    {
        mCallBackFun = updateFunc;
    }
    //调用lua方法  
    void UpdateItemInfo(GameObject obj, int index)
    {
        // Calls the Lua callback first, then the C# one, each with the cell object and a 1-based
        // item number. If neither is set, cells are moved but keep their old content.
        if (mUpdateItem != null)
        {
            mUpdateItem.Call(obj, index);
        }
        if (mCallBackFun != null)
        {
            mCallBackFun(obj, index);
        }
    }
    #region List和Grid公共方法
    /// <summary>
    /// 设置最大值
    /// </summary>
    /// <param name="index"></param>
    public void SetmaxIndex(int index)
    {
        // Stores the count and rebuilds from the top through SetStartPosition. LoadPrefab must
        // have been called before, because the cell size is read from the prefab.
        maxIndex = index;
        SetStartPosition();
    }

    /// <summary>
    /// list item 索引
    /// </summary>
    /// <param name="index"></param>
    /// <param name="go"></param>
    public void SetToggleIndex(int index,GameObject go)
    {
        // First clears every first-child offset, then pushes down the first child of each cell
        // whose anchored y is lower than go's, so the area opened under the chosen cell is
        // deltaMove tall. go is expected to be one of the pooled cells.
        ToggleIndex = index;
        for (int i = 0; i < mChild.Count; i++)
        {
            Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
            vec2.y = 0;
            mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition= vec2;
        }

        for (int i = 0; i < mChild.Count; i++)
        {
            // A smaller anchored y means the cell sits further down in a Vertical list. Cells at
            // go's height or above, go included, are set back to 0.
            if (mChild[i].GetComponent<RectTransform>().anchoredPosition.y < go.GetComponent<RectTransform>().anchoredPosition.y)
            {
                Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                vec2.y = -deltaMove;  //xiala toggle 向下偏移
                mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
            }
            else if (mChild[i].GetComponent<RectTransform>().anchoredPosition.y >= go.GetComponent<RectTransform>().anchoredPosition.y)
            {
                Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                vec2.y = 0f;
                mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
            }
        }
    }

    public void ReSetAll(int index)
    {
        // Undoes the toggle layout only when index is the marked item; any other index leaves
        // offsets and ToggleIndex unchanged.
        if (index == ToggleIndex)
        {
            for (int i = 0; i < mChild.Count; i++)
            {
                Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                vec2.y = 0;
                mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
            }
            ToggleIndex = -1;
        }
    }
    #endregion

    void Start() { }

    /// <summary>
    /// 计算初始坐标方法  这个放这里是因为 后面恢复数据需要重置坐标
    /// </summary>
    public void SetInitParameters()
    {
        #region 计算固定值
        // Mask size comes from sizeDelta and is kept in maskWidth and maskHeight, which set the
        // pool size and the extents.
        maskSize = mask.transform.GetComponent<RectTransform>().sizeDelta;
        maskHeight = maskSize.y;
        maskWidth = maskSize.x;

        // SetStartPosition runs this on every SetmaxIndex, so the listeners are added only the
        // first time.
        if (mScroll == null)
        {
            mScroll = base.GetComponent<MCScrollRect>();
            mScroll.onValueChanged.AddListener((a) => { WrapContent(); });
            //按下松手时触发
            mScroll.onEndDrag.AddListener((a) => { StartCheck(); });
        }

        // Cell size comes from the prefab's sizeDelta, so the prefab must be set before this runs
        // and every clone is assumed to keep that size.
        cell_x = prefab.transform.GetComponent<RectTransform>().sizeDelta.x;
        cell_y = prefab.transform.GetComponent<RectTransform>().sizeDelta.y;
        //计算四个角坐标
        maskCorners[0] = new Vector3(-maskSize.x / 2, maskSize.y / 2, 0);
        maskCorners[1] = new Vector3(maskSize.x / 2, maskSize.y / 2, 0);
        maskCorners[2] = new Vector3(-maskSize.x / 2, -maskSize.y / 2, 0);
        maskCorners[3] = new Vector3(maskSize.x / 2, -maskSize.y / 2, 0);
        for (int i = 0; i < 4; i++)
        {
            // Converted to world space. Only x and y are copied back and z stays 0, so the
            // container can later convert them into its own space.
            Vector3 crt = mask.transform.parent.TransformPoint(maskCorners[i]);
            maskCorners[i].x = crt.x;
            maskCorners[i].y = crt.y;
        }
        #endregion
    }
    #region 初始化
    public void LoadPrefab(GameObject go)
    {
        prefab = go;
    }
    /// <summary>
    /// Rebuilds the list from the top. It recomputes sizes, creates the pool if the container is
    /// empty, places the cells in slots 0..n-1, fills as many items as exist, and refreshes toggle
    /// offsets.
    /// </summary>
    public void SetStartPosition()
    {
        SetInitParameters();
        containerRT = container.transform.GetComponent<RectTransform>();
        Vector2 size = containerRT.sizeDelta;
        float child_x = spacing + cell_x;
        float child_y = spacing + cell_y;

        // Scrolls the container back to its top by zeroing the anchored y.
        Vector2 pos = containerRT.anchoredPosition;
        pos.y = 0f;
        containerRT.anchoredPosition = pos;
        if (arrangeType == ArrangeType.Horizontal)  //判断当前的类型是 无限水平list还是垂直list
        {
            // Pool size is the number of whole steps that fit in the mask plus 3. With a mask 600
            // wide and a step of 120, that is 5 + 3 = 8 cells, and the container becomes 8 * 120 =
            // 960 wide.
            ChildCount = (int)Mathf.Floor(maskWidth / child_x) + 3;//细胞条目 //以这个细胞FLOOR*2 加上少的一个细胞数，就是滚动视图的个数
            
            float sizeY = size.y;
            float sizeX = ChildCount * child_x;
            containerRT.sizeDelta = new Vector2(sizeX, sizeY);
            // Kept in step with ChildCount; WrapContent's two thresholds depend on both of them.
            extents = maskWidth / 2 + child_x + spacing;
        }
        else
        {
            ChildCount = (int)Mathf.Floor(maskHeight / child_y) + 3;
            float sizeX = size.x;
            float sizeY = ChildCount * child_y;
            containerRT.sizeDelta = new Vector2(sizeX, sizeY);
            extents = maskHeight / 2 + child_y + spacing; 
        }
        // The pool is created only when the container has no children; on later calls the existing
        // mChild cells are reused and only moved.
        if (container.transform.childCount == 0)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                GameObject go = UnityEngine.GameObject.Instantiate(prefab);
                Vector3 oldPos = go.GetComponent<RectTransform>().anchoredPosition3D;

                go.transform.SetParent(container.transform);
                if (arrangeType == ArrangeType.Horizontal)
                {
                    go.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    oldPos.y = 0;
                    go.transform.GetComponent<RectTransform>().anchoredPosition3D = oldPos;
                    Vector3 poss = go.transform.localPosition;
                    // Cell centre for slot i is i steps from the left plus half a cell. With step
                    // 120 and cell 100, slot 2 sits at x = 240 + 50 = 290.
                    poss.x = i * child_x + cell_x / 2;
                    go.transform.localPosition = poss;
                }
                else
                {
                    go.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    oldPos.x = 0;
                    go.transform.GetComponent<RectTransform>().anchoredPosition3D = oldPos;
                    Vector3 poss = go.transform.localPosition;
                    // Mirror of the horizontal case going down. With step 120 and cell 100, slot 2
                    // sits at y = -240 - 50 = -290; UpdateCurrentPanel matches cells against this
                    // same formula.
                    poss.y = i * -child_y - cell_y / 2;
                    go.transform.localPosition = poss;
                }
                go.transform.localScale = Vector3.one;
                mChild.Add(go.transform);
                go.SetActive(true);
            }
        }
        else
        {
            // Puts the reused cells back in slots 0..n-1 in list order, so cell k shows item k + 1
            // again once filled below.
            for (int i = 0; i < mChild.Count; i++)
            {
                if (arrangeType == ArrangeType.Horizontal)  //初始化坐标
                {
                    Vector3 childPos = mChild[i].localPosition;
                    childPos.x = i * child_x + cell_x / 2;
                    mChild[i].localPosition = childPos;
                }
                else
                {
                    Vector3 childPos = mChild[i].localPosition;
                    childPos.y = i * -child_y - cell_y / 2;
                    mChild[i].localPosition = childPos;
                }
            }
        }
        // Filled on every call, the first one too. With at least ChildCount items every pooled cell
        // is filled with items 1..ChildCount. Otherwise the extra cells are hidden and the
        // container is shrunk to maxIndex rows.
        if (maxIndex >= ChildCount)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                mChild[i].gameObject.SetActive(true);
                UpdateItemInfo(mChild[i].gameObject, i + 1);
            }
        }
        else if (maxIndex < ChildCount)
        {
            for (int i = 0; i < maxIndex; i++)  //小了有一面是空白面
            {
                mChild[i].gameObject.SetActive(true);
                UpdateItemInfo(mChild[i].gameObject, i + 1);
            }
            for (int i = maxIndex; i < mChild.Count; i++)
            {
                mChild[i].gameObject.SetActive(false);
            }
            // With fewer items than cells, the container is cut to exactly maxIndex steps along
            // the scroll axis. For example, 3 items with step 120 give a length of 360.
            if (arrangeType == ArrangeType.Vertical)
            {
                float width = size.x;
                float height = maxIndex * child_y;
                containerRT.sizeDelta = new Vector2(width, height);
            }
            else
            {
                float height = size.y;
                float width = maxIndex * child_x;
                containerRT.sizeDelta = new Vector2(width, height);
            }
        }
        //刷新显示
        RefreshToggleState();
    }
    #endregion

    bool HasGravity = false;
    /// <summary>
    /// Hooked to the scroll rect's end-drag event. It only arms the settle timer; the refill itself
    /// happens in FixedUpdate.
    /// </summary>
    void StartCheck()
    {
        HasGravity = true;
    }

    //创建耗时操作的变量
    float CountTime = 0f;

    /// <summary>
    /// Acts as a debounce. WrapContent sets CountTime back to 0 on every scroll change, so after a
    /// drag ends the refill runs once the content has stopped moving for more than 0.1 seconds, and
    /// then the timer is disarmed.
    /// </summary>
    void FixedUpdate()
    {
        //是否保持惯性，非每帧刷新
        if (HasGravity)
        {
            // Time.deltaTime read inside FixedUpdate gives the fixed timestep, so the wait is
            // counted in physics steps.
            CountTime += Time.deltaTime;
        }
        //是否达到耗时刷新条件
        if (CountTime > 0.1f)
        {
            // Passes the current maxIndex, so the item count is kept and only the cell contents
            // and the container size are resynchronised.
            UpdateCurrentPanel(maxIndex);
            CountTime = 0f;
            HasGravity = false;
        }
    }

    #region 滚动控制显示处理
    /// <summary>
    /// Runs on every scroll change. Each cell whose centre is too far from the view centre is moved
    /// by one pool length (ChildCount steps) to the other end. The recycled cell's item number is
    /// worked out from the container's current length, and the container grows or shrinks by one
    /// step, which keeps its length equal to the number of rows in use.
    /// </summary>
    void WrapContent()
    {
        // Any movement restarts the settle timer, so FixedUpdate does not refill while the list is
        // still scrolling.
        CountTime = 0f;
        Vector3[] corners = new Vector3[4];
        for (int i = 0; i < 4; ++i)
        {
            // Brings the stored mask corners into container space on every call, because the
            // container's anchored position changes as it scrolls.
            corners[i] = container.transform.InverseTransformPoint(maskCorners[i]);
        }
        // Midpoint of the LeftTop and RightBottom corners, which is the view centre in the same
        // local space as the cell positions.
        Vector2 center = (corners[3] + corners[0]) / 2;

        if (arrangeType == ArrangeType.Horizontal)  //是否水平无限滚动
        {
            //优化物体移动，优化超出屏幕的反复移动
            for (int i = 0, imax = mChild.Count; i < imax; ++i)
            {
                var t = mChild[i];
                // Positive means the cell is right of the view centre. With 8 cells, step 120 and
                // extents 440, a cell is treated as too far right once distance exceeds 8 * 120 -
                // 440 = 520.
                float distance = t.localPosition.x - center.x; //child 物体中心与矩形物体中心位置座标 差值  如果中心是零 那么这里等于苏哥格子的中心位置 distance = 索引 * 格子宽 + 单个格子宽/2

                //过滤掉 min 与 max 之间的物体  左右超出2检测
                if (distance > (mChild.Count * (cell_x + spacing) - extents))//extents mask宽度的一半  extents 应该就是 一半mask宽度 + 两个格子的距离
                {
                    // oldx is only passed on to UpdateRectsizeCut, which uses the container size
                    // and not this value.
                    Vector2 oldx = t.localPosition; //每次移动一个格子的距离
                    oldx.x += extents * 2;
                    Vector3 lp = t.GetComponent<RectTransform>().localPosition;
                    int p;
                    // The item for the cell moved to the front is the container's step count,
                    // rounded up, minus the pool size. For a container 1200 wide with step 120 and
                    // 8 cells, that is 10 - 8 = 2.
                    p = (int)Math.Ceiling((containerRT.sizeDelta.x / (cell_x + spacing)));
                    p -= (mChild.Count);
                    // Stops recycling at the head of the list: p must be at least 1 and below
                    // maxIndex.
                    if (p >= minIndex && p < maxIndex)
                    {
                        float cs = (cell_x + spacing) * mChild.Count; //每7个格子要减去的宽度
                        // The container is shortened only while it is longer than one full pool,
                        // so it never becomes shorter than the cells it holds.
                        if (containerRT.sizeDelta.x > (cell_x + spacing) * mChild.Count)
                        {
                            // Jumps the cell one pool length to the left, which puts it just
                            // before the first cell still in use.
                            lp.x -= cs;
                            t.GetComponent<RectTransform>().localPosition = lp;
                            UpdateItemInfo(t.gameObject, p);
                            // Drops one step from the container's far end, since one fewer row
                            // past the view is now in use.
                            UpdateRectsizeCut(oldx);
                        }
                    }
                }

                //左滑动超出检测  如果中心是零 distance < -mask宽度的一半 则 需要向后调整
                if (distance < -extents)
                {
                    // old is only passed on to UpdateRectsize, which uses the container size and
                    // not this value.
                    Vector2 old = t.localPosition;
                    old.x -= extents * 2;
                    Vector3 lp = t.GetComponent<RectTransform>().localPosition;
                    int p;
                    // The item for a cell moved to the end is one past the steps the container
                    // spans before it grows. For a container 960 wide with step 120, p = 8 + 1 =
                    // 9.
                    p = (int)(containerRT.sizeDelta.x / (cell_x + spacing));
                    p += 1;
                    // The extra minIndex == maxIndex test lets a single-item list pass, where p >
                    // 1 could never hold.
                    if (minIndex == maxIndex || (p > minIndex && p <= maxIndex))
                    {
                        // The container grows by one step only while it is shorter than all
                        // maxIndex rows, so the scroll range can reach the last item but never go
                        // past it.
                        if (containerRT.sizeDelta.x < (cell_x + spacing) * maxIndex)
                        {
                            //扩大container尺寸 添加 始终添加第一个 判据是 container的宽度小于单元格的总宽度
                            //停止的位置永远是整数
                            //当满足已经到底时开始额外的移动 当减少市 当maximize比childcount大  退回到childcount后  需要删除物体 
                            //修正删减一次后会再次添加一次  这里添加早了，当执行到此时还没有删除操作
                            UpdateRectsize(old);
                        }
                        // Jumps the cell one pool length to the right, into the slot just past the
                        // last cell in use.
                        float cs = (cell_x + spacing) * mChild.Count;
                        lp.x += cs;
                        t.GetComponent<RectTransform>().localPosition = lp;
                        UpdateItemInfo(t.gameObject, p);
                    }
                }
            }
        }
        else  //垂直无限滚动
        {
            //优化物体移动，优化超出屏幕的反复移动
            for (int i = 0, imax = mChild.Count; i < imax; ++i)
            {
                var t = mChild[i];
                // Here a larger y is higher. Cells far below the view are pulled back to the top
                // when scrolling up, and cells far above are sent to the bottom when scrolling
                // down.
                float distance = t.localPosition.y - center.y;

                //过滤掉 min 与 max 之间的物体 
                if (distance < -(mChild.Count * (cell_y + spacing) - extents))
                {
                    // The vertical mirror of the horizontal head case: the cell has dropped below
                    // the view by more than a pool length minus extents and is moved up one pool
                    // length.
                    Vector2 oldx = t.localPosition;
                    oldx.y += extents * 2;
                    Vector3 lp = t.GetComponent<RectTransform>().localPosition;
                    int p;
                    if (arrangeType == ArrangeType.Horizontal)
                    {
                        p = (int)(containerRT.anchoredPosition.x / (cell_x + spacing));
                    }
                    else
                    {
                        // Same item calculation as the horizontal head case, using the container's
                        // height. For a height of 1200 with step 120 and 8 cells, p = 10 - 8 = 2.
                        p = (int)(Math.Ceiling((containerRT.sizeDelta.y / (cell_y + spacing))));
                        p -= (mChild.Count);
                    }
                    if (p >= minIndex && p < maxIndex)
                    {
                        float cs = (cell_y + spacing) * mChild.Count;
                        if (containerRT.sizeDelta.y > (cell_y + spacing) * mChild.Count)
                        {
                            // Adding one pool length moves the cell upward, since later items lie
                            // at more negative y.
                            lp.y += cs;
                            t.GetComponent<RectTransform>().localPosition = lp;
                            UpdateItemInfo(t.gameObject, p);
                            UpdateRectsizeCut(oldx);
                        }
                        // A recycled cell keeps the toggle state of its old item, so the toggle is
                        // set from ToggleIndex again. A cell for any other item also has its first
                        // child set back to 0.
                        if (ListHasToggle)
                        {
                            if (p == ToggleIndex)
                            {
                                t.gameObject.transform.FindChild("ItemInfo/XiaLaToggle")
                                    .GetComponent<Toggle>().isOn = true;
                            }
                            else
                            {
                                t.gameObject.transform.FindChild("ItemInfo/XiaLaToggle")
                                  .GetComponent<Toggle>().isOn = false;
                                Vector2 vec2 = t.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                                vec2.y = 0;
                                t.GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                            }
                        }
                    }
                }

                // The cell has passed more than extents above the view centre while scrolling
                // down, so it is moved to the bottom of the list.
                if (distance > extents)
                {
                    Vector2 old = t.localPosition;
                    old.y -= extents * 2;
                    Vector3 lp = t.GetComponent<RectTransform>().localPosition;
                    int p;
                    if (arrangeType == ArrangeType.Horizontal)
                    {
                        p = (int)(containerRT.sizeDelta.x / (cell_x + spacing));
                    }
                    else
                    {
                        p = (int)(containerRT.sizeDelta.y / (cell_y + spacing));
                    }
                    // One past the rows the container spans before it grows. For a height of 960
                    // with step 120, the next item is 9.
                    p += 1;
                    if (minIndex == maxIndex || (p > minIndex && p <= maxIndex))
                    {
                        // Same guard as the horizontal tail case: grow only until the container
                        // spans all maxIndex rows.
                        if (containerRT.sizeDelta.y < (cell_y + spacing) * maxIndex)
                        {//扩大container尺寸 添加               
                            UpdateRectsize(old);
                        }
                        float cs = (cell_y + spacing) * mChild.Count;
                        // Subtracting one pool length moves the cell below the last one in use.
                        lp.y -= cs;
                        t.GetComponent<RectTransform>().localPosition = lp;
                        UpdateItemInfo(t.gameObject, p);
                        if (ListHasToggle)
                        {
                            if (p == ToggleIndex)
                            {
                                t.gameObject.transform.FindChild("ItemInfo/XiaLaToggle")
                                    .GetComponent<Toggle>().isOn = true;
                            }
                            else
                            {
                                t.FindChild("ItemInfo/XiaLaToggle")
                                  .GetComponent<Toggle>().isOn = false;
                                Vector2 vec2 = t.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                                vec2.y = 0;
                                t.GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                            }
                        }
                    }
                }
            }
        }
       
        //显示和关闭 XiaLa List 中的toggle 并保持在正确位置
        if (ListHasToggle)
        {
            //检测移出后得到可能触发的pos，
            //然后还得重新摆正其他list的位置
            GameObject go = null;
            // Takes the first cell in list order whose toggle is on. If more than one is on, only
            // that one decides the offsets.
            for (int i = 0; i < mChild.Count; i++)
            {
                if (mChild[i].FindChild("ItemInfo/XiaLaToggle")
                    .GetComponent<Toggle>().isOn == true)
                {
                    go = mChild[i].gameObject;
                    break;
                }
            }
            // Same layout as SetToggleIndex, run after every scroll step, because recycling may
            // have moved the toggled cell or given new neighbours to the cells below it.
            if (go != null)
            {
                for (int i = 0; i < mChild.Count; i++)
                {
                    if (mChild[i].GetComponent<RectTransform>().anchoredPosition.y < go.GetComponent<RectTransform>().anchoredPosition.y)
                    {
                        Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                        vec2.y = -deltaMove;  //xiala toggle 向下偏移
                        mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                    }
                    else if (mChild[i].GetComponent<RectTransform>().anchoredPosition.y >= go.GetComponent<RectTransform>().anchoredPosition.y)
                    {
                        Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                        vec2.y = 0;   
                        mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                    }
                }
            }
            else
            {
                // With no toggle on, every first-child offset returns to 0, so no gap stays open.
                for (int i = 0; i < mChild.Count; i++)
                {
                    Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                    vec2.y = 0;
                    mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                }
            }
        }
    }

    /// <summary>
    /// Lengthens the container by one step along the scroll axis. Which edge moves depends on the
    /// container's own anchors and pivot.
    /// </summary>
    void UpdateRectsize(Vector2 pos)
    {
        if (arrangeType == ArrangeType.Vertical)
        {
            Vector2 size = containerRT.sizeDelta;
            float v = (cell_y + spacing);
            size.y += v;
            containerRT.sizeDelta = size;
        }
        else {
            Vector2 size = containerRT.sizeDelta;
            float v = (cell_x + spacing);
            size.x += v;
            containerRT.sizeDelta = size;
        }
    }
    /// <summary>
    /// Shortens the container by one step along the scroll axis; it is called only when recycling
    /// back toward the head of the list.
    /// </summary>
    void UpdateRectsizeCut(Vector2 pos)
    {
        if (arrangeType == ArrangeType.Vertical)
        {
            Vector2 size = containerRT.sizeDelta;
            float v = (cell_y + spacing);
            size.y -= v;
            containerRT.sizeDelta = size;
        }
        else
        {
            Vector2 size = containerRT.sizeDelta;
            float v = (cell_x + spacing);
            size.x -= v;
            containerRT.sizeDelta = size;
        }
    }
    /// <summary>
    /// The same toggle-offset pass as the end of WrapContent, run after full refills so offsets
    /// match the cells' new positions.
    /// </summary>
    void RefreshToggleState()
    {
        //显示和关闭 XiaLa List 中的toggle 并保持在正确位置
        if (ListHasToggle)
        {
            //检测移出后得到可能触发的pos，
            //然后还得重新摆正其他list的位置
            GameObject go = null;
            for (int i = 0; i < mChild.Count; i++)
            {
                if (mChild[i].FindChild("ItemInfo/XiaLaToggle")
                    .GetComponent<Toggle>().isOn == true)
                {
                    go = mChild[i].gameObject;
                    break;
                }
            }
            if (go != null)
            {
                for (int i = 0; i < mChild.Count; i++)
                {
                    if (mChild[i].GetComponent<RectTransform>().anchoredPosition.y < go.GetComponent<RectTransform>().anchoredPosition.y)
                    {
                        Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                        vec2.y = -deltaMove;  //xiala toggle 向下偏移
                        mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                    }
                    else if (mChild[i].GetComponent<RectTransform>().anchoredPosition.y >= go.GetComponent<RectTransform>().anchoredPosition.y)
                    {
                        Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                        vec2.y = 0;   
                        mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                    }
                }
            }
            else
            {
                for (int i = 0; i < mChild.Count; i++)
                {
                    Vector2 vec2 = mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition;
                    vec2.y = 0;
                    mChild[i].GetChild(0).GetComponent<RectTransform>().anchoredPosition = vec2;
                }
            }
        }
    }
    /// <summary>
    /// 最终刷新的内容
    /// </summary>
    /// <param name="index">maxIndex</param>
    public void UpdateCurrentPanel(int index)
    {
        // Sets a new item count, then works out each cell's item by matching its anchored position
        // against the slot formula, activates it if hidden and refills it. A cell matching no item
        // in the searched range keeps its content.
        maxIndex = index;
        int realIndex;
        if (arrangeType == ArrangeType.Horizontal)
        {
            // Number of whole steps the container spans before any resize here. Truncation means a
            // length of 1199 with step 120 gives 9.
            realIndex = (int)(containerRT.sizeDelta.x / (cell_x + spacing));//可以滚动的次数，一个格子滚动一次，所以滚动的个数
        }
        else
        {
            realIndex = (int)(containerRT.sizeDelta.y / (cell_y + spacing));
        }

       
        if (arrangeType == ArrangeType.Vertical)
        {
            // When all items fit in the pool, the container is set to exactly index steps, so
            // scrolling cannot reach empty space.
            if (index <= ChildCount)
            {
                Vector2 size;
                size = containerRT.sizeDelta;
                size.y = (cell_y + spacing) * index;
                containerRT.sizeDelta = size;
            }
            for (int i = 0; i < mChild.Count; i++)
            {
                Transform t = mChild[i];
                // Picks the lowest item to test. When items fit in the pool, every item from
                // maxIndex down to 1 is tried. Otherwise only items above realIndex - ChildCount
                // are tried, which are the rows the pool can cover at the container's current
                // length.
                if (maxIndex < realIndex && maxIndex > ChildCount)
                {
                    // Searching from the highest item down, the first match wins and the loop
                    // breaks, so each cell is refilled at most once.
                    for (int itemIndex = maxIndex; itemIndex > realIndex - ChildCount; itemIndex--)
                    {
                        float pos = t.GetComponent<RectTransform>().anchoredPosition.y;
                        // Expected centre y of itemIndex: with step 120 and cell 100, item 3 gives
                        // -240 - 50 = -290, the same value SetStartPosition gives slot 2.
                        float posy = (itemIndex - 1) * -(cell_y + spacing) - cell_y / 2;
                        // Positions are compared within 0.001 rather than for exact equality,
                        // because they are built from float sums and moves.
                        if (Dequals(pos, posy))
                        {
                            if (!t.gameObject.activeInHierarchy)
                            {
                                t.gameObject.SetActive(true);
                            }
                            // The item number comes from where the cell sits, not from what it
                            // showed before, so cells moved by OnPanelBack or by recycling get
                            // matching content.
                            UpdateItemInfo(t.gameObject, itemIndex);
                            break;
                        }
                    }
                }
                else if (maxIndex < realIndex && maxIndex <= ChildCount)
                {
                    // Items 1..maxIndex all fit in the pool, so every one of them is searched.
                    for (int itemIndex = maxIndex; itemIndex > 0; itemIndex--)
                    {
                        float pos = t.GetComponent<RectTransform>().anchoredPosition.y;
                        float posy = (itemIndex - 1) * -(cell_y + spacing) - cell_y / 2;
                        if (Dequals(pos, posy))
                        {
                            if (!t.gameObject.activeInHierarchy)
                            {
                                t.gameObject.SetActive(true);
                            }
                            UpdateItemInfo(t.gameObject, itemIndex);
                            break;
                        }
                    }
                }
                else
                {
                    for (int itemIndex = maxIndex; itemIndex > realIndex - ChildCount; itemIndex--)
                    {
                        float posy = (itemIndex - 1) * -(cell_y + spacing) - cell_y / 2;
                        float pos = t.GetComponent<RectTransform>().anchoredPosition.y;
                        if (Dequals(pos, posy))
                        {
                            if (!t.gameObject.activeInHierarchy)
                            {
                                t.gameObject.SetActive(true);
                            }
                            UpdateItemInfo(t.gameObject, itemIndex);
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Horizontal mirror: when all items fit in the pool, the container's width is set to
            // exactly index steps.
            if (index <= ChildCount)
            {
                Vector2 size;
                size = containerRT.sizeDelta;
                size.x = (cell_x + spacing) * index;
                containerRT.sizeDelta = size;
            }

            for (int i = 0; i < mChild.Count; i++)
            {
                Transform t = mChild[i];
                if (maxIndex < realIndex && maxIndex > ChildCount)
                {
                    for (int itemIndex = maxIndex; itemIndex > realIndex - ChildCount; itemIndex--)
                    {
                        float pos = t.GetComponent<RectTransform>().anchoredPosition.x;
                        // Expected centre x of itemIndex: with step 120 and cell 100, item 3 gives
                        // 240 + 50 = 290.
                        float posx = (itemIndex - 1) * (cell_x + spacing) + cell_x / 2;
                        if (Dequals(pos, posx))
                        {
                            if (!t.gameObject.activeInHierarchy)
                            {
                                t.gameObject.SetActive(true);
                            }
                            UpdateItemInfo(t.gameObject, itemIndex);
                            break;
                        }
                    }
                }
                else if (maxIndex < realIndex && maxIndex <= ChildCount)
                {
                    for (int itemIndex = maxIndex; itemIndex > 0; itemIndex--)
                    {
                        float pos = t.GetComponent<RectTransform>().anchoredPosition.x;
                        float posx = (itemIndex - 1) * (cell_x + spacing) + cell_x / 2;
                        if (Dequals(pos, posx))
                        {
                            if (!t.gameObject.activeInHierarchy)
                            {
                                t.gameObject.SetActive(true);
                            }
                            UpdateItemInfo(t.gameObject, itemIndex);
                            break;
                        }
                    }
                }
                else
                {
                    for (int itemIndex = maxIndex; itemIndex > realIndex - ChildCount; itemIndex--)
                    {
                        float posx = (itemIndex - 1) * (cell_x + spacing) + cell_x / 2;
                        float pos = t.GetComponent<RectTransform>().anchoredPosition.x;
                        if (Dequals(pos, posx))
                        {
                            if (!t.gameObject.activeInHierarchy)
                            {
                                t.gameObject.SetActive(true);
                            }
                            UpdateItemInfo(t.gameObject, itemIndex);
                            break;
                        }
                    }
                }
            }
        }
       
        RefreshToggleState();
    }
    #endregion


    #region 显示完当前的panel后点击返回
    /// <summary>
    /// Rebuilds the list so item Index is in view with MaxIndex items. Index 1 does a full reset. A
    /// list no longer than the pool is resized and offset. A target near the end scrolls to the end
    /// with the pool covering the last ChildCount items. Any other target is put at the top with
    /// one or two buffer rows above it.
    /// </summary>
    public void OnPanelBack(int Index, int MaxIndex)
    {
        //替身list关闭
        if (ListHasToggle)
        {
            // Switches off the first toggle that is on, so the old toggle layout is cleared before
            // the cells are moved.
            for (int i = 0; i < mChild.Count; i++)
            {
                if (mChild[i].FindChild("ItemInfo/XiaLaToggle")
                       .GetComponent<Toggle>().isOn == true)
                {
                    mChild[i].FindChild("ItemInfo/XiaLaToggle")
                        .GetComponent<Toggle>().isOn = false;
                    break;
                }
            }
        }
        // Marks the target item, so recycling and the final step switch its toggle back on.
        ToggleIndex = Index;

        // Item 1 needs no offset, so SetStartPosition's full reset from the top is reused and
        // nothing after it runs.
        if (Index == 1)
        {
            SetmaxIndex(MaxIndex);
            return;
        }
        else if (MaxIndex <= ChildCount)
        {
            // ChildCount - 3 is the number of whole rows that fit in the mask. Only if the list
            // has more than that can it scroll, and the container is then sized to MaxIndex rows
            // and offset to the target.
            if (MaxIndex > (ChildCount - 3))
            {
                if (arrangeType == ArrangeType.Vertical)
                {
                    Vector2 size = containerRT.sizeDelta;
                    size.y = (cell_y + spacing) * MaxIndex;
                    Vector2 pos = containerRT.anchoredPosition;
                    // Scrolls so item Index is at the top of the view. With step 120 and Index 4,
                    // the container moves up 360.
                    pos.y = (Index - 1) * (cell_y + spacing);
                    containerRT.sizeDelta = size;
                    containerRT.anchoredPosition = pos;
                }
                else
                {
                    Vector2 size = containerRT.sizeDelta;
                    size.x = (cell_x + spacing) * MaxIndex;
                    Vector2 pos = containerRT.anchoredPosition;
                    // Horizontal scrolling moves the container left, so the offset is negative.
                    // With step 120 and Index 4, it is -360.
                    pos.x = -(Index - 1) * (cell_x + spacing);
                    containerRT.sizeDelta = size;
                    containerRT.anchoredPosition = pos;
                }

            }
            UpdateCurrentPanel(MaxIndex);//刷新显示
            return;
        }
        else if (Index > MaxIndex - (ChildCount - 3))  
        {
            // The target lies within the last screenful. For example, with 8 cells, 5 rows visible
            // and MaxIndex 20, any Index above 15 lands here.
            if (arrangeType == ArrangeType.Vertical)
            {
                Vector2 size = containerRT.sizeDelta;   
                size.y = (cell_y + spacing) * MaxIndex;
                //用position heught推就行处轴的偏移量 position 是滚动试图container的
                Vector2 pos = containerRT.anchoredPosition;
                // Scrolls to the very end: the container's length minus the mask height. With 20
                // items, step 120 and a mask 600 tall, that is 2400 - 600 = 1800.
                pos.y = size.y - maskHeight;  
                containerRT.sizeDelta = size;
                containerRT.anchoredPosition = pos;
                var k = 0;
                // Cell k gets the slot of item MaxIndex - k, so the pool covers the last
                // ChildCount items. In the example above, cells 0..7 take items 20 down to 13.
                for (var i = MaxIndex; i > MaxIndex - (ChildCount); i--)
                {
                    Vector3 LP = mChild[k].GetComponent<RectTransform>().anchoredPosition3D;
                    LP.y = (i - 1) * -(cell_y + spacing) - cell_y / 2;
                    mChild[k].GetComponent<RectTransform>().anchoredPosition3D = LP;
                    k++;
                }
            }
            else
            {
                Vector2 size = containerRT.sizeDelta;
                size.x = (cell_x + spacing) * MaxIndex;
                Vector2 pos = containerRT.anchoredPosition;
                // Horizontal end position: the container moves left by its width minus the mask
                // width.
                pos.x = -(size.x - maskWidth); 
                containerRT.sizeDelta = size;
                containerRT.anchoredPosition = pos;
                var k = 0;
                for (var i = MaxIndex; i > MaxIndex - (ChildCount); i--)
                {
                    Vector3 LP = mChild[k].GetComponent<RectTransform>().anchoredPosition3D;
                    LP.x = (i - 1) * (cell_x + spacing) + cell_x / 2;
                    mChild[k].GetComponent<RectTransform>().anchoredPosition3D = LP;
                    k++;
                }
            }
            UpdateCurrentPanel(MaxIndex);
            return;
        }
        else if (Index <= MaxIndex - (ChildCount - 3)) 
        {
            // The target is far enough from the end that it can sit at the top of the view.
            if (arrangeType == ArrangeType.Vertical)
            {
                if (Index == MaxIndex - (ChildCount - 3))   
                {
                    Vector2 size = containerRT.sizeDelta;
                    // In this case Index + (ChildCount - 3) equals MaxIndex, so the container
                    // spans all rows.
                    size.y = (cell_y + spacing) * (Index + (ChildCount - 3));
                    Vector2 pos = containerRT.anchoredPosition;
                    pos.y = (Index - 1) * (cell_y + spacing);
                    containerRT.sizeDelta = size;
                    containerRT.anchoredPosition = pos;
                    var k = 0;
                    // Slot i - 2 holds item i - 1, so the cells cover items Index-2 through
                    // MaxIndex, and two buffer rows sit above the target.
                    for (var i = Index - 1; i < Index + (ChildCount - 1); i++)
                    {
                        Vector3 LP = mChild[k].GetComponent<RectTransform>().anchoredPosition3D;
                        LP.y = (i - 2) * -(cell_y + spacing) - cell_y / 2;
                        mChild[k].GetComponent<RectTransform>().anchoredPosition3D = LP;
                        k++;
                    }
                }
                else
                {
                    Vector2 size = containerRT.sizeDelta;
                    // One row past the last item the pool now covers (Index + ChildCount - 2), so
                    // WrapContent can keep growing the container from there.
                    size.y = (cell_y + spacing) * (Index + (ChildCount - 2));
                    Vector2 pos = containerRT.anchoredPosition;
                    pos.y = (Index - 1) * (cell_y + spacing);
                    containerRT.sizeDelta = size;
                    containerRT.anchoredPosition = pos;
                    var k = 0;
                    // Slot i - 1 holds item i, so the cells cover items Index-1 through
                    // Index+ChildCount-2, with one buffer row above the target. For Index 6 and 8
                    // cells, that is items 5 to 12.
                    for (var i = Index - 1; i < Index + (ChildCount - 1); i++)
                    {
                        Vector3 LP = mChild[k].GetComponent<RectTransform>().anchoredPosition3D;
                        LP.y = (i - 1) * -(cell_y + spacing) - cell_y / 2;
                        mChild[k].GetComponent<RectTransform>().anchoredPosition3D = LP;
                        k++;
                    }
                }
            }
            else
            {
                if (Index == MaxIndex - (ChildCount - 3))
                {

                    Vector2 size = containerRT.sizeDelta;
                    size.x = (cell_x + spacing) * (Index + (ChildCount - 3));
                    Vector2 pos = containerRT.anchoredPosition;
                    pos.x = -(Index - 1) * (cell_x + spacing);
                    containerRT.sizeDelta = size;
                    containerRT.anchoredPosition = pos;
                    var k = 0;
                    for (var i = Index - 1; i < Index + (ChildCount - 1); i++)
                    {
                        Vector3 LP = mChild[k].GetComponent<RectTransform>().anchoredPosition3D;
                        LP.x = (i - 2) * (cell_x + spacing) + cell_x / 2;
                        mChild[k].GetComponent<RectTransform>().anchoredPosition3D = LP;
                        k++;
                    }
                }
                else
                {
                    Vector2 size = containerRT.sizeDelta;
                    size.x = (cell_x + spacing) * (Index + (ChildCount - 2));
                    Vector2 pos = containerRT.anchoredPosition;
                    pos.x = -(Index - 1) * (cell_x + spacing);
                    containerRT.sizeDelta = size;
                    containerRT.anchoredPosition = pos;
                    var k = 0;
                    for (var i = Index - 1; i < Index + (ChildCount - 1); i++)
                    {
                        Vector3 LP = mChild[k].GetComponent<RectTransform>().anchoredPosition3D;
                        LP.x = (i - 1) * (cell_x + spacing) + cell_x / 2;
                        mChild[k].GetComponent<RectTransform>().anchoredPosition3D = LP;
                        k++;
                    }
                }
            }
            // Refills every cell from its new slot and applies the toggle offsets. The toggle is
            // switched on only after this, so that pass sees no toggle on.
            UpdateCurrentPanel(MaxIndex);
        }
        // The cell with item Index has its toggle switched on: the second pooled cell after the
        // one buffer row, or the third where the layout starts one row higher.
        if (ListHasToggle)
        {
            mChild[Index == MaxIndex - (ChildCount - 3) ? 2 : 1].FindChild("ItemInfo/XiaLaToggle")
                       .GetComponent<Toggle>().isOn = true;
        }
    }
    #endregion

    /// <summary>
    /// Float comparison with a fixed 0.001 tolerance, used to match cell positions to item slots.
    /// </summary>
    public bool Dequals(double a, double b)
    {
        return Math.Abs(a - b) < 0.001;
    }
}
