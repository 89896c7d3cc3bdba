/*
 * Lets the player drag one of six card images onto one of six grid slots, swapping positions and
 * reporting each change to Lua. Start finds the cards at Cards/Card1 to Card6. AddVariables
 * supplies the canvas, the drag and home parents and the slots, and AddListener supplies the
 * callback; all of these must be set before the first press. DragAndChange runs every frame: a
 * press picks a card, holding it moves the card, and a release drops it on a slot or sends it
 * back.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

public class CardData
{
    /// <summary>
    /// 1-based slot number, 1 to 6, that the card occupies; it equals grid index + 1.
    /// </summary>
    public int CardPositionNum;             //卡牌在哪个位置
    public RectTransform CardRectTransform; //卡牌图片的参数
    public Sprite imageID;

}

public class DragImagePosTool : MonoBehaviour
{
    private Canvas canvas;              //判断用的画布
    private RectTransform rect;           //提供移动的面板
    private RectTransform[] GridsRT = new RectTransform[6]; //提供的能交换的目标的参数
    public CardData[] cds = new CardData[6]; //用于拖放的卡牌数据类
    private Vector2 mousePos = Vector2.zero;       //鼠标点击位置
    private Transform parent;             //待移动物体的父物体
    private Transform back;               //待移动物体原父物体

    private Vector2 StartPos;             //卡牌原属位置
    /// <summary>
    /// Index 0 to 5 of the held card; 8 means no card is held.
    /// </summary>
    private int moveNow = 8;              //选定的移动卡牌的编号
    private bool InRange;                 //是否点击了卡牌

    private LuaFunction mLuaFunction;     //Lua的方法

    private LuaTable mLuaTable;

    /// <summary>
    /// Counts the slots the release point missed; reaching GridsRT.Length means the drop landed on
    /// no slot.
    /// </summary>
    private int count = 0;                //判断是否点击到了有效区域
    private bool IsChange=false;          //判断是否有交互

    void Start()
    {
        //初始化卡牌类
        for (int i = 0; i < cds.Length; i++)
        {
            cds[i] = new CardData();
            cds[i].CardPositionNum = i + 1;
            cds[i].CardRectTransform = base.transform.Find("Cards/Card" + (i + 1)) as RectTransform;
        }
    }

    void Update()
    {
        DragAndChange();
    }

    /// <summary>
    /// 检测鼠标点击事件，实现了卡牌的拖放事件
    /// </summary>
    private void DragAndChange()
    {
        if (Input.GetMouseButtonDown(0))              //按下鼠标左键代表点击
        {
            moveNow = 8;                              //未选中卡牌
            // The press point is converted into the PopPanel's local space so it can be compared
            // with the cards' anchoredPositions.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, Input.mousePosition, canvas.worldCamera, out mousePos))    //判断点击位置是否可转化到panel轴上，意味着是否点击了panel
            {
                for(int i = 0;i < cds.Length; i++)
                {
                    // A card is picked when the press lies within 45 units of its anchor, and the
                    // first such card in array order wins. It is reparented to the drag parent
                    // while held.
                    if ((mousePos - cds[i].CardRectTransform.anchoredPosition).magnitude <= 45f)
                    {
                        StartPos = cds[i].CardRectTransform.anchoredPosition;
                        InRange = true;
                        moveNow = i;
                        cds[i].CardRectTransform.transform.SetParent(parent);
                        break;
                    }
                }
            }
        }

        // mousePos is refreshed only while a card is held, so on release it holds the last dragged
        // position, or the press point if nothing was picked.
        if (InRange && RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, Input.mousePosition, canvas.worldCamera, out mousePos)) //持续按下时，该图片会跟随鼠标移动
        {
            cds[moveNow].CardRectTransform.anchoredPosition = mousePos;
        }

        if (Input.GetMouseButtonUp(0)) //鼠标抬起时，该图片会被送回back, 并且尝试查找交互的图片，并重置状态
        {
            // moveNow is 8 from each press until a card is picked, and again after a drop, so these
            // range checks skip the card steps when no card is held.
            if (moveNow >= 0 && moveNow < cds.Length)
            {
                cds[moveNow].CardRectTransform.transform.SetParent(back);
            }
                
            InRange = false;                  //取消移动状态

            for (int i = 0; i < GridsRT.Length; i++)
            {
                // A slot accepts the drop within 50 units. Example: dragging the card in slot 2 to
                // slot 4 (i = 3) gives the card numbered 4 the number 2 and the dragged card's
                // start position, moves the dragged card to slot 4's anchor, and calls Lua with
                // (2, 4).
                if ((mousePos - GridsRT[i].anchoredPosition).magnitude <= 50f) //寻找到与卡牌相交的区域
                {
                    int oldPositionNum = 0;
                    if (moveNow >= 0 && moveNow < cds.Length)
                    {
                        oldPositionNum = cds[moveNow].CardPositionNum;   //暂存移动卡牌所在区域
                    }

                    //遍历卡牌，如果存在原位在原本移动的卡牌的目标区域的点，则把该点换到需要移动的卡牌的原区域上
                    for (int j = 0; j < cds.Length; j++)
                    {
                        if (moveNow >= 0 && moveNow < cds.Length && cds[j].CardPositionNum == (i + 1) && cds[j].CardPositionNum != cds[moveNow].CardPositionNum)
                        {
                            cds[j].CardPositionNum = oldPositionNum;
                            cds[j].CardRectTransform.anchoredPosition = StartPos;
                            break;
                        }
                    }

                    IsChange = false;

                    //否则原本的卡牌的位置会定义为移动的目标区域
                    if (moveNow >= 0 && moveNow <= 5 && cds[moveNow].CardPositionNum != (i + 1))
                    {
                        cds[moveNow].CardRectTransform.anchoredPosition = GridsRT[i].anchoredPosition;
                        cds[moveNow].CardPositionNum = (i + 1);
                        IsChange = true;
                    }
                    //如果卡牌位置没有发生移动，则回到原本卡牌放置的区域
                    else if (moveNow >= 0 && moveNow <= 5 && cds[moveNow].CardPositionNum == (i + 1))
                    {
                        cds[moveNow].CardRectTransform.anchoredPosition = StartPos;  //如果位置未发生变动，则回到原位置
                    }

                    count = 0;

                    if (moveNow >=0 && moveNow <= 5)
                    {
                        if (IsChange)
                        {
                            // Lua gets the old and new slot numbers only when the dragged card's
                            // slot changed; dropping a card on its own slot sends nothing.
                            mLuaFunction.Call(oldPositionNum, cds[moveNow].CardPositionNum);
                        }
                    }

                    moveNow = 8; //赋予默认值
                    break;
                }
                else
                {
                    if ((mousePos - GridsRT[i].anchoredPosition).magnitude > 50f)
                    {
                        count++;
                    }
                }
            }

            // No slot lay within 50 units, so the held card returns to where it was picked up.
            if (count == GridsRT.Length)
            {
                if (moveNow >= 0 && moveNow <= 5)
                {
                    cds[moveNow].CardRectTransform.anchoredPosition = StartPos;
                }
                count = 0;
                moveNow = 8; //赋予默认值
            }
            
        }
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    public void AddListener(LuaFunction luaF)
    {
        mLuaFunction = luaF;
    }

    /// <summary>
    /// 添加参数
    /// </summary>
    public void AddVariables(GameObject canvasObj, GameObject parentObj, GameObject backObj, GameObject[] grids)
    {
        canvas = canvasObj.GetComponent<Canvas>();
        // Expects the canvas to have a child at GuiCamera/PopPanel that is a RectTransform; press
        // points are mapped into that panel.
        rect = canvas.transform.FindChild("GuiCamera/PopPanel") as RectTransform;
        parent = parentObj.transform;
        back = backObj.transform;
        for (int i = 0; i < grids.Length; i++)
        {
            GridsRT[i] = grids[i].transform as RectTransform;
        }
        // StartPos holds the first slot's anchor until a card is picked.
        StartPos = GridsRT[0].anchoredPosition;
    }
}
