using System;
using System.Collections.Generic;

namespace AuditGame
{
    /// <summary>
    /// The player's tower progress: one entry a chapter, ten rounds a chapter, in the order of
    /// AuditFightManager.FightTowerConfigList (flat index = chapter * 10 + round).
    /// </summary>
    [Serializable]
    public class FightTowerData
    {
        public const int ROUND_COUNT_CHAPTER = 10;

        public List<FightTowerChapterData> fightChapterDataList = new List<FightTowerChapterData>();

        public static int GetAddLevel(int chapter, int round)
        {
            return chapter * ROUND_COUNT_CHAPTER + round;
        }

        /// <summary>
        /// A new player's tower: every configured round uncleared, its enemy at full HP. The enemy
        /// HP is that of the round's enemy pets, raised by the round's flat index as the fight
        /// raises them.
        /// </summary>
        public static FightTowerData GetBaseData()
        {
            AuditFightManager fight = AuditFightManager.Instance;
            FightTowerData data = new FightTowerData();
            for (int i = 0; i < fight.FightTowerConfigList.Count; i++)
            {
                int chapter = i / ROUND_COUNT_CHAPTER;
                if (chapter == data.fightChapterDataList.Count)
                {
                    data.fightChapterDataList.Add(new FightTowerChapterData());
                }
                int hp = 0;
                foreach (AuditPet pet in fight.enemyConfList[fight.FightTowerConfigList[i].EnemyID].petList)
                {
                    hp += fight.petConfList[pet.cardid].GetHpByLevel(pet.level + i);
                }
                FightTowerRoundData round = new FightTowerRoundData();
                round.enemyHP = hp;
                round.enemyTotalHP = hp;
                data.fightChapterDataList[chapter].roundDataList.Add(round);
            }
            return data;
        }
    }

    [Serializable]
    public class FightTowerChapterData
    {
        public List<FightTowerRoundData> roundDataList = new List<FightTowerRoundData>();
    }

    /// <summary>One tower round: stars won (0 to 3), cleared, and the enemy HP left of its total.</summary>
    [Serializable]
    public class FightTowerRoundData
    {
        public int Stars;
        public bool Clear;
        public int enemyHP;
        public int enemyTotalHP;
    }
}
