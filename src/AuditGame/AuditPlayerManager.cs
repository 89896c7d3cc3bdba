using System;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

namespace AuditGame
{
    /// <summary>
    /// Holds the current player and keeps it with PlayerPrefs, as JsonUtility text under its
    /// account; sends the mails and renews the daily data.
    /// </summary>
    public class AuditPlayerManager : MonoBehaviour
    {
        const string PLAYER_KEY = "AuditPlayer_";

        public static AuditPlayerManager Instance { get; private set; }

        /// <summary>Tower fights a player gets each day.</summary>
        public int dailyChallengeCount = 5;
        /// <summary>The new player's gift: gold and diamonds.</summary>
        public int newPlayerGold = 1000;
        public int newPlayerDiamonds = 500;

        public AuditPlayer currentPlayer;

        void Awake()
        {
            Instance = this;
        }

        public AuditPlayer GetPlayer()
        {
            return currentPlayer;
        }

        /// <summary>
        /// Loads the account's saved player; an account with none gets a new player
        /// (isNewPlayer), who still has to create a role.
        /// </summary>
        public AuditPlayer LoadPlayer(string account)
        {
            string json = PlayerPrefs.GetString(PLAYER_KEY + account, string.Empty);
            if (string.IsNullOrEmpty(json))
            {
                currentPlayer = new AuditPlayer();
                currentPlayer.account = account;
                currentPlayer.isNewPlayer = true;
            }
            else
            {
                currentPlayer = JsonUtility.FromJson<AuditPlayer>(json);
            }
            return currentPlayer;
        }

        /// <summary>Keeps the current player; nothing is kept before a role is created.</summary>
        public void SavePlayer()
        {
            if (currentPlayer == null || currentPlayer.isNewPlayer)
            {
                return;
            }
            PlayerPrefs.SetString(PLAYER_KEY + currentPlayer.account, JsonUtility.ToJson(currentPlayer));
            PlayerPrefs.Save();
        }

        public void SendNewPlayerMail()
        {
            SendMail(MCTranslator.GetTranslateContent(300), MCTranslator.GetTranslateContent(301),
                new RewardData(ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, newPlayerGold),
                new RewardData(ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, newPlayerDiamonds));
        }

        /// <summary>
        /// Each bought month card mails its daily reward once a day: the diamonds of its recharge
        /// offer (the white card is offer 1, the yellow card offer 2).
        /// </summary>
        public void CheckLoopReward()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            if (currentPlayer.isBuyWhiteCard && currentPlayer.sendWhiteCardRewardDate != today)
            {
                currentPlayer.sendWhiteCardRewardDate = today;
                SendCardMail(AuditFightManager.Instance.rechargeConfList[0]);
            }
            if (currentPlayer.isBuyYellowCard && currentPlayer.sendYellowCardDate != today)
            {
                currentPlayer.sendYellowCardDate = today;
                SendCardMail(AuditFightManager.Instance.rechargeConfList[1]);
            }
            SavePlayer();
        }

        /// <summary>Renews the tower fights once a day.</summary>
        public void CheckEveyDayData()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            if (currentPlayer.everyDayDate != today)
            {
                currentPlayer.everyDayDate = today;
                currentPlayer.PlayerIntAttr_PlateauChallengeCount = dailyChallengeCount;
                SavePlayer();
            }
        }

        /// <summary>
        /// A paid recharge (id = OrderNo = index + 1): credits the offer's diamonds and gold; offers
        /// 1 and 2 are the month cards, which are marked bought and start their daily mail.
        /// </summary>
        public void RechargeSuccess(int rechargeId)
        {
            AuditRechargeConf conf = AuditFightManager.Instance.rechargeConfList[rechargeId - 1];
            List<RewardData> rewards = new List<RewardData>();
            if (conf.Diamond > 0)
            {
                rewards.Add(new RewardData(ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, conf.Diamond));
            }
            if (conf.Gold > 0)
            {
                rewards.Add(new RewardData(ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, conf.Gold));
            }
            ResourceTypeEnum[] types = new ResourceTypeEnum[rewards.Count];
            int[] ids = new int[rewards.Count];
            int[] counts = new int[rewards.Count];
            for (int i = 0; i < rewards.Count; i++)
            {
                types[i] = rewards[i].resType;
                ids[i] = rewards[i].resID;
                counts[i] = rewards[i].Num;
                ResourceTool.Instance.AddResource(currentPlayer, types[i], ids[i], counts[i]);
            }
            if (rechargeId == 1 || rechargeId == 2)
            {
                if (rechargeId == 1)
                {
                    currentPlayer.isBuyWhiteCard = true;
                }
                else
                {
                    currentPlayer.isBuyYellowCard = true;
                }
                CheckLoopReward();
                AuditPanelManager.Instance.activityPopPanel.RefreshButtonState();
                AuditPanelManager.Instance.mainPanel.OnCheckBottomBtnsRedPoint();
            }
            SavePlayer();
            if (rewards.Count > 0)
            {
                AuditPanelManager.Instance.getRewardPopPanel.Show(types, ids, counts);
            }
        }

        /// <summary>A fight was won: the main panel shows the next level.</summary>
        public void LevelChange(int level)
        {
            AuditPanelManager.Instance.mainPanel.SetLevel(level + 1);
        }

        void SendCardMail(AuditRechargeConf conf)
        {
            SendMail(MCTranslator.GetTranslateContent(302), MCTranslator.GetTranslateContent(303, conf.OrderName),
                new RewardData(ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, conf.Diamond));
        }

        void SendMail(string title, string content, params RewardData[] rewards)
        {
            AuditMail mail = new AuditMail();
            mail.mailTitle = title;
            mail.mailContent = content;
            mail.rewards.AddRange(rewards);
            currentPlayer.mailList.Add(mail);
            SavePlayer();
        }
    }
}
