/*
 * Whenever the child count changes, spreads the children along local z in alternating slots around
 * zero. It skips FightRoleUIPanel children and any child whose name contains an entry of
 * needShelter.
 */
using UnityEngine;

public class AutoSortEffect : MonoBehaviour
{
	public float width = 0.5f;
	public string[] needShelter;
	private int mLastCount = 0;
	void Update()
	{
		// Only the count is compared, so renaming or reordering children without adding or
		// removing one triggers no sort.
		if (transform.childCount == mLastCount)
		{
			return;
		}
		Sort();
	}

	public void Sort()
	{
		int currentPos = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
            if (child.name.Contains("FightRoleUIPanel"))
            {
                continue;
            }
            bool isSheltered = false;
            if(needShelter != null)
            {
                for (int j = 0; j < needShelter.Length; j++)
                {
                    if (child.name.Contains(needShelter[j]))
                    {
                        isSheltered = true;
                        break;
                    }
                }
            }
            if (isSheltered)
            {
                continue;
            }

			Vector3 pos = child.localPosition;
			
			// Slots alternate sides: positions 0, 1, 2, 3 and 4 get z values 0, -1, 1, -2 and 2.
			// Skipped children take no slot.
			if(currentPos == 0)
			{
				pos.z = 0;
			}
			else
			{
				int sign = 1;
				if(currentPos % 2 == 1)
				{
					sign = -1;
				}
				int slotDistance = (currentPos + 1) / 2;
                pos.z = slotDistance * sign;
			}
	
			child.localPosition = pos;
			currentPos += 1;
		}
		mLastCount = transform.childCount;
	}
}

//用法：挂在层级的父节点上，防止挡脸的光效

//功能：将层级的父节点的子节点的前后位置做一个排序，通过localPosition.z轴来做处理，因为我们使用的是z轴做深度#
