/*
 * Pool record for one fight role model. It tracks whether the model is in use, its uniform scale
 * and the FightRolePathObj that indexes its child parts.
 */
using LuaFramework;
using UnityEngine;

public class FightRoleCacheObj
{
    public int m_ID = 0;
    public GameObject m_Model;
    public FightRolePathObj m_FightRole = null;
    public bool m_IsUse = false;
    public string m_Name;
    public float m_Scale = 1;

    public FightRoleCacheObj(int id, string name, GameObject model)
    {
        m_ID = id;
        m_Model = model;
        m_Name = name;
        // The x scale taken at creation is the value restored on all axes when the model is
        // released.
        m_Scale = model.transform.localScale.x;
        m_IsUse = true;
    }

    /// <summary>
    /// 添加角色的相关路径
    /// </summary>
    public void AddFightRolePathObj(int id, GameObject obj, int campType, string rolePath, string hitPath, string headPath, string uiPath, string bloodPath, string enemyBloodPath, string hudPath)
    {
        // Only the first call builds the path object; later calls go through
        // FightRolePathObj.Update, which redoes just the blood-bar choice for the new camp.
        if (m_FightRole != null)
        {
            m_FightRole.Update(id, obj, campType, rolePath, hitPath, headPath, uiPath, bloodPath, enemyBloodPath, hudPath);
        }
        else
        {
            m_FightRole = new FightRolePathObj(id, obj, campType, rolePath, hitPath, headPath, uiPath, bloodPath, enemyBloodPath, hudPath);
        }
    }

    /// <summary>
    /// 设置预设体的使用状态
    /// </summary>
    public void SetUse(bool isUse)
    {
        if(m_IsUse == isUse)
        {
            return;
        }

        m_IsUse = isUse;
        if(!m_IsUse)
        {
            // Released models are parked at (-200, -200, -200) rather than deactivated. If there
            // is no path object or behaviour, the method returns before the scale is restored.
            m_Model.transform.position = new Vector3(-200,-200,-200);

            if (m_FightRole == null)
            {
                return;
            }

            RoleBehaviour behaviour = m_FightRole.mBehaviour;
            if(behaviour == null)
            {
                return;
            }

            behaviour.StopDie();
            behaviour.StopMove();
            behaviour.StopRepel();
            behaviour.StopTeleport();

            m_Model.transform.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
        }
    }
}
