/*
 * Plain data holders for a fight: a fight name plus a player side and an enemy side, each with a
 * display name, a level and an icon name set through the constructor.
 */
namespace AuditGame
{
    public class CommonFightInfo
    {
        public CommonFightRoleInfo playerInfo;
        public CommonFightRoleInfo enemyInfo;
        public string fightName;
    }

    public class CommonFightRoleInfo
    {
        public string playerName;
        public int Level;
        public string iconName;

        public CommonFightRoleInfo(string playerName, int level, string iconName)
        {
            this.playerName = playerName;
            this.Level = level;
            this.iconName = iconName;
        }
    }
}
