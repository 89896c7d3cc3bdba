/*
 * Gives subclasses the Lua, resource and network managers, each fetched from AppFacade by its
 * ManagerName on first read and then kept in a field; while that manager is not yet added,
 * GetManager gives null, so the read returns null and the next read asks again.
 */
using LuaFramework;
using UnityEngine;

/// <summary>
/// Base of the managers and views: gives them the managers they use, found through the facade.
/// </summary>
public class Base : MonoBehaviour
{
    private LuaManager m_LuaMgr;
    private ResourceManager m_ResMgr;
    private NetworkManager m_NetMgr;

    protected LuaManager LuaManager
    {
        get
        {
            // The managers are Components (StartUpCommand adds them with AddManager), so a
            // destroyed manager also tests null here and is fetched anew.
            if (m_LuaMgr == null)
            {
                m_LuaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            }
            return m_LuaMgr;
        }
    }

    protected ResourceManager ResManager
    {
        get
        {
            if (m_ResMgr == null)
            {
                m_ResMgr = AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource);
            }
            return m_ResMgr;
        }
    }

    protected NetworkManager NetManager
    {
        get
        {
            if (m_NetMgr == null)
            {
                m_NetMgr = AppFacade.Instance.GetManager<NetworkManager>(ManagerName.Network);
            }
            return m_NetMgr;
        }
    }
}
