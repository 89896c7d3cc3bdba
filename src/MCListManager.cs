using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// 列表管理类
/// </summary>
/// <returns>列表管理器</returns>
public class MCListManager : MonoBehaviour {

    public ScrollRect scroRect;//滑动父物体
    public VerticalLayoutGroup group;//内容列表
    public GameObject ScrollView;
    public GameObject prefab_item;//预设
    private float scroRect_MinHight = 0;//从第一个节点到起始位置下一个节点的高度
    private float scroRect_TopPos = 0;//遮罩的高度
    private float scroRect_CurrentPos = 0;//当前节点在遮罩中的Y坐标
    private float spacing = 0;//间距
    private float scroRect_Hight = 0;//遮罩的高度
	private float entertime = 0;


	void Start () 
    {
        // Row pitch is the item's preferred height plus this spacing: a height of 90 gives a pitch
        // of 100.
        spacing =  10f;
		scroRect_MinHight = prefab_item.GetComponent<LayoutElement> ().preferredHeight;
		scroRect_MinHight += spacing;
		// The content sits at anchored y 0 when scrolled to the top, wherever the view itself is
		// placed in its parent.
		scroRect_TopPos = 0;
        scroRect_Hight = ScrollView.transform.GetComponent<RectTransform>().sizeDelta.y;
        StartCoroutine(IEShowInit());
	}
	/// <summary>
	/// 值被改变
	/// </summary>
	public void VCValueChanged()
	{
		// The first scroll event can come before Start has run, so Start runs here once
		// beforehand.
		if (entertime == 0) 
        {
			Start();
			entertime++;
		}
		scroRect_CurrentPos =  group.transform.GetComponent<RectTransform> ().anchoredPosition.y;//内容节点位置距离遮罩顶部的距离
		
		double tmp_down = scroRect_CurrentPos - scroRect_TopPos ;
		// Clamped to 1 so the top of the list gives firstVisible 0 instead of a negative number.
		if (tmp_down < 1) tmp_down =1;
		// Rows above firstVisible are hidden and rows up to lastVisible are shown. Example: scrolled
		// 350 with pitch 100 and a 500-tall viewport gives firstVisible 3 and lastVisible 9.
		double firstVisible = Math.Floor(tmp_down / scroRect_MinHight);
		double lastVisible = Math.Ceiling((scroRect_Hight + tmp_down) / scroRect_MinHight);
		// Lists of 20 rows or fewer are never culled. Only each row's ItemInfo child is toggled,
		// so the row keeps its layout height.
		if(group.transform.childCount> 20 && firstVisible > 0 && lastVisible > 5)
        {
            for (int i = 0; i < firstVisible; i++)
            {
                group.transform.GetChild(i).gameObject.transform.FindChild("ItemInfo").gameObject.SetActive(false);
            }
            for (int i = (int)firstVisible; i < lastVisible; i++)
            {
                if (i < group.transform.childCount)
                {
                    group.transform.GetChild(i).gameObject.transform.FindChild("ItemInfo").gameObject.SetActive(true);
                }
            }
            for (int i = (int)lastVisible; i < group.transform.childCount; i++)
            {
                group.transform.GetChild(i).gameObject.transform.FindChild("ItemInfo").gameObject.SetActive(false);
            }
        }
        else if (group.transform.childCount > 20 && firstVisible == 0 && lastVisible >= 5) 
        {
            group.transform.GetChild(0).gameObject.transform.FindChild("ItemInfo").gameObject.SetActive(true);
            for (int i = (int)firstVisible; i < lastVisible + 1 && i < group.transform.childCount; i++)
            {
                group.transform.GetChild(i).gameObject.transform.FindChild("ItemInfo").gameObject.SetActive(true);
            }
            for(int i = (int)lastVisible + 1; i < group.transform.childCount; i++)
            {
                group.transform.GetChild(i).gameObject.transform.FindChild("ItemInfo").gameObject.SetActive(false);
            }
		}
    }
	private IEnumerator IEShowInit()
	{
		// Waits for layout to settle before the first culling pass.
		yield return new WaitForSeconds(0.3f);
		VCValueChanged();
	}
}
