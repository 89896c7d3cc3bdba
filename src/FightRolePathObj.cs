/*
 * Looks up a fight role's child objects by path once and keeps them in an array indexed by
 * FightRolePathType, together with the components found or added on them. The constructor resolves
 * every path under obj and sets up the HUD factory and the visible blood bar. Update later redoes
 * only the blood-bar choice for a new camp, and the getters return what was stored.
 */
using System;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 战斗预设体的路径结构体
/// </summary>
public class FightRolePathObj
{
    /// <summary>
    /// 本方阵营
    /// </summary>
    public int mCampType;
    /// <summary>
    /// 游戏物体数组
    /// </summary>
    public GameObject[] mObjs;
    /// <summary>
    /// 角色行为脚本
    /// </summary>
    public LuaFramework.RoleBehaviour mBehaviour;
    /// <summary>
    /// 角色飘字工厂
    /// </summary>
    public HUDTextFactory mHUDTextFactory;
    /// <summary>
    /// 角色自动排序脚本
    /// </summary>
    public AutoSortEffect mAutoSortEffect;

    /// <summary>
    /// 构造函数
    /// </summary>
    public FightRolePathObj(int id, GameObject obj, int campType, string rolePath, string hitPath, string headPath, string uiPath, string bloodPath, string enemyBloodPath, string hudPath)
    {
        mCampType = campType;
       // Slots are indexed by FightRolePathType up to Max; a path that is not found leaves
       // its slot null.
       mObjs = new GameObject[(int)FightRolePathType.Max];

        // With a null obj every slot stays null and no component is found; Update needs the Parent
        // slot, so it requires an instance built with a real obj.
        if (obj == null)
        {
            return;
        }
        mObjs[(int)FightRolePathType.Parent] = obj;
        Transform trans = obj.transform;
        // Paths are resolved relative to obj, and a missing child leaves its slot and component
        // null. The role's RoleBehaviour receives id through SetObjID.
        Transform tempTrans = trans.FindChild(rolePath);
        GameObject tempObj;
        if (tempTrans != null)
        {
            tempObj = tempTrans.gameObject;
           mObjs[(int)FightRolePathType.Role] = tempObj;
            mBehaviour = tempTrans.GetComponent<RoleBehaviour>();
            mBehaviour.SetObjID(id);
        }
        tempTrans = trans.FindChild(hitPath);
        if (tempTrans != null)
        {
            tempObj = tempTrans.gameObject;
           mObjs[(int)FightRolePathType.Hit] = tempObj;
        }
        tempTrans = trans.FindChild(headPath);
        if (tempTrans != null)
        {
            tempObj = tempTrans.gameObject;
            mObjs[(int)FightRolePathType.Head] = tempObj;
            // AutoSortEffect is added on each construction, not looked up.
            mAutoSortEffect = tempObj.AddComponent<AutoSortEffect>();
        }
        tempTrans = trans.FindChild(uiPath);
        if (tempTrans != null)
        {
            // The HUD factory sits on a child named HUD under the UI object and is initialised
            // only after the UI object is activated.
            Transform hudTrans = tempTrans.FindChild("HUD");
            if (hudTrans != null)
            {
                mHUDTextFactory = hudTrans.GetComponent<HUDTextFactory>();
            }
            mObjs[(int)FightRolePathType.UI] = tempTrans.gameObject;
            //显示状态
            tempTrans.gameObject.SetActive(true);
            if (mHUDTextFactory != null)
            {
                mHUDTextFactory.InitFactory();
            }
        }

        //根据对阵场分配
        string selfBloodPath = bloodPath;
        string tempEnemyBloodPath = enemyBloodPath;

        // Enemy camp swaps the two paths: the bar at enemyBloodPath becomes this role's visible
        // bar and the one at bloodPath is hidden. Any other camp keeps them as given.
        if (campType == (int)RoleCampType.Enemy)
        {
            selfBloodPath = enemyBloodPath;
            tempEnemyBloodPath = bloodPath;
        }
        tempTrans = trans.FindChild(selfBloodPath);
        if (tempTrans != null)
        {
            tempObj = tempTrans.gameObject;
            mObjs[(int)FightRolePathType.Blood] = tempObj;

            Image image = tempObj.GetComponent<Image>();
            // A horizontally filled Image, so its fillAmount sets the bar's width.
            image.type = Image.Type.Filled;
            image.fillMethod = Image.FillMethod.Horizontal;
            tempObj.SetActive(true);

        }
        tempTrans = trans.FindChild(tempEnemyBloodPath);
        if (tempTrans != null)
        {
            tempTrans.gameObject.SetActive(false);
        }

        tempTrans = trans.FindChild(hudPath);
        if (tempTrans != null)
        {
            tempObj = tempTrans.gameObject;
            mObjs[(int)FightRolePathType.Hud] = tempObj;
        }

    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void Update(int id, GameObject obj, int campType, string rolePath, string hitPath, string headPath, string uiPath, string bloodPath, string enemyBloodPath, string hudPath)
    {
        // Uses only campType, bloodPath and enemyBloodPath; the other arguments are ignored and
        // the objects found at construction stay in place.
        string tempTargetPath = bloodPath;
        string tempEnemyTargetPath = enemyBloodPath;

        if (campType == (int)RoleCampType.Enemy)
        {
            tempTargetPath = enemyBloodPath;
            tempEnemyTargetPath = bloodPath;
        }

        GameObject parentObj = Get(FightRolePathType.Parent);
        Transform parentTrans = parentObj.transform;

        Transform tempTrans = parentTrans.FindChild(tempTargetPath);
        GameObject tempObj;
        if (tempTrans != null)
        {
            tempObj = tempTrans.gameObject;
            mObjs[(int)FightRolePathType.Blood] = tempObj;

            Image image = tempObj.GetComponent<Image>();
            image.type = Image.Type.Filled;
            image.fillMethod = Image.FillMethod.Horizontal;
            tempObj.SetActive(true);

        }
        tempTrans = parentTrans.FindChild(tempEnemyTargetPath);
        if (tempTrans != null)
        {
            tempTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Indexes the array by the enum value; Max itself is past the end and throws.
    /// </summary>
    public GameObject Get(FightRolePathType type)
    {
        return mObjs[(int)type];
    }

    public RoleBehaviour GetBehaviour()
    {
        return mBehaviour;
    }

    public HUDTextFactory GetHUDTextFactory()
    {
        return mHUDTextFactory;
    }

    public AutoSortEffect GetAutoSortEffect()
    {
        return mAutoSortEffect;
    }


}
