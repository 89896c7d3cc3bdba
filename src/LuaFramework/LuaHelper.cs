namespace LuaFramework
{
    /// <summary>
    /// The managers that plain classes use, found through the facade.
    /// </summary>
    public static class LuaHelper
    {
        public static ResourceManager GetResManager()
        {
            return AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource);
        }

        public static SoundManager GetSoundManager()
        {
            return AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound);
        }

        public static ConfigManager GetConfigManager()
        {
            return AppFacade.Instance.GetManager<ConfigManager>(ManagerName.Config);
        }
    }
}
