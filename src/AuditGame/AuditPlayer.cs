using System;
using System.Collections.Generic;

namespace AuditGame
{
    /// <summary>
    /// The audit game's player, kept as JsonUtility text under its account by AuditPlayerManager.
    /// </summary>
    [Serializable]
    public class AuditPlayer
    {
        public string account;
        public string name;
        public string nickName;
        public string headIcon;
        /// <summary>1 boy, 2 girl.</summary>
        public int sex;
        public int level;
        public int exp;
        public int maxExp;
        public int gold;
        public int diamonds;
        /// <summary>Index into AuditFightManager's role list: the player's boss in fights.</summary>
        public int roleId;
        /// <summary>The player's boss HP in the real-time fight.</summary>
        public int hp = 100;
        public int lastEnemyId;
        public bool isNewPlayer;

        /// <summary>Day of the last sign-in claim (yyyyMMdd), "no" before the first.</summary>
        public string signDate;
        /// <summary>Days claimed in the current seven-day run, 0 to 7.</summary>
        public int signProgress;

        public bool isBuyWhiteCard;
        public bool isBuyYellowCard;
        public bool isBuyTrainingCard;
        /// <summary>Days (yyyyMMdd) the month cards last sent their reward mail.</summary>
        public string sendWhiteCardRewardDate;
        public string sendYellowCardDate;
        public string sendTrainingCardDate;
        /// <summary>Day (yyyyMMdd) the daily data was last renewed.</summary>
        public string everyDayDate;

        /// <summary>Flat index (chapter * 10 + round) of the next tower round to fight.</summary>
        public int PlayerIntAttr_PlateauTop;
        /// <summary>Tower fights left.</summary>
        public int PlayerIntAttr_PlateauChallengeCount;

        public List<AuditPet> petList = new List<AuditPet>();
        public List<AuditEquip> EquipList = new List<AuditEquip>();
        public List<AuditWork> workList = new List<AuditWork>();
        public List<AuditMail> mailList = new List<AuditMail>();
        public FightTowerData fightTowerData;

        /// <summary>
        /// Adds experience; each full maxExp raises the level by one and the next level needs
        /// level * 100. True when the level rose.
        /// </summary>
        public bool AddExp(int count)
        {
            bool levelUp = false;
            exp += count;
            while (maxExp > 0 && exp >= maxExp)
            {
                exp -= maxExp;
                level++;
                maxExp = level * 100;
                levelUp = true;
            }
            return levelUp;
        }

        public FightTowerRoundData GetFightTowerData(int chapter, int round)
        {
            return fightTowerData.fightChapterDataList[chapter].roundDataList[round];
        }
    }

    /// <summary>A pet card the player or an enemy holds.</summary>
    [Serializable]
    public class AuditPet
    {
        /// <summary>Index into AuditFightManager.petConfList.</summary>
        public int cardid;
        public int level;
        public bool isGoFight;
        /// <summary>Lineup slot 0 to 5, -1 when withdrawn.</summary>
        public int fightPos;
    }

    /// <summary>Equipment the player owns: its config id, how many, its level and how many fight.</summary>
    [Serializable]
    public class AuditEquip
    {
        public int zbId;
        public int zbCount;
        public int zbLV;
        public int gofightCount;
    }

    /// <summary>A work (a timed job paying gold); level 0 means still locked.</summary>
    [Serializable]
    public class AuditWork
    {
        /// <summary>Index into AuditFightManager.workConfList.</summary>
        public int workid;
        public int level;
    }

    [Serializable]
    public class AuditMail
    {
        public string mailTitle;
        public string mailContent;
        public bool isGet;
        public List<RewardData> rewards = new List<RewardData>();
    }

    [Serializable]
    public class RewardData
    {
        public ResourceTypeEnum resType;
        public int resID;
        public int Num;

        public RewardData() { }

        public RewardData(ResourceTypeEnum type, int id, int num)
        {
            resType = type;
            resID = id;
            Num = num;
        }
    }
}
