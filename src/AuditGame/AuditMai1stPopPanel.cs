/*
 * Shows the player's mail list on the left and the selected mail's text and first reward on the
 * right, and lets the player claim or delete one mail or all of them. Awake caches child objects
 * by fixed paths and wires the buttons; Show resets the selection to the first mail and rebuilds
 * the view. UpdateMails grows a reusable pool of bar objects to cover the mail list, fills each
 * bar, refreshes the main panel's mail red point, then calls UpdateRightMails for the detail side.
 * The field currentChose is the shared index into both the player's mailList and the bar pool, and
 * is set to -1 when there is no mail. The claim handlers add each reward through ResourceTool,
 * mark mails as claimed, clear their reward lists and show the reward popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    public class AuditMai1stPopPanel : MonoBehaviour
    {
        private Button closeBtn;
        private GameObject OneKeyDelBtn;
        private GameObject OneKeyGetBtn;
        private GameObject DelBtn;
        private GameObject GetBtn;
        private GameObject GrayGetBtn;
        private GameObject GetText;
        private GameObject GetGrayText;
        private GameObject MailContainer;
        private GameObject RewardContainer;
        private GameObject TipsText;
        private Text MailTitleText;
        private Text MailDetailText;
        private GameObject DaoJuPrefab;
        private GameObject MailBarPrefab;

        /// <summary>
        /// Pool of bars cloned from MailBarPrefab under MailContainer. Bars are never destroyed,
        /// only hidden by CloseAll and reused, and bar i always displays mailList[i].
        /// </summary>
        private List<GameObject> mailobj = new List<GameObject>();

        /// <summary>
        /// Index of the selected mail in both mailList and mailobj. Show sets it to 0, selecting a
        /// bar sets it to that bar's index, and it becomes -1 once the list is empty.
        /// </summary>
        private int currentChose;

        private void Awake()
        {
            closeBtn = transform.Find("AtlasCommon/Bg/ButtonClose").GetComponent<Button>();
            closeBtn.onClick.AddListener(OnCloseClick);
            OneKeyDelBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/ButtonOneKeyDel");
            AuditPanelManager.AddClick(OneKeyDelBtn, OnOneKeyDelBtnClick);
            OneKeyGetBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/ButtonOneKeyGet");
            AuditPanelManager.AddClick(OneKeyGetBtn, OnOneKeyGetBtnClick);
            DelBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/ButtonDel");
            AuditPanelManager.AddClick(DelBtn, OnDelBtnClick);
            GetBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/ButtonGet");
            AuditPanelManager.AddClick(GetBtn, OnGetBtnClick);
            GrayGetBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/ButtonGrayGet");
            GetText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/GetText");
            GetGrayText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/HasGet");
            MailContainer = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/ScrollView/Container");
            RewardContainer = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Bg/RewardScrollView/Container");
            TipsText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/TipsText");
            MailTitleText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/MailTitleText").GetComponent<Text>();
            MailDetailText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/ScrollView/Viewport/Container/Text").GetComponent<Text>();
            // DaoJuPrefab is a private clone of the manager's item template, not the template
            // itself. It is parented under daojuParent and reset to zero local position and unit
            // scale so it sits at that parent's origin at normal size.
            DaoJuPrefab = Instantiate(AuditPanelManager.Instance.GetDaoju());
            DaoJuPrefab.transform.SetParent(AuditPanelManager.PanelFindChild(gameObject, "daojuParent").transform);
            DaoJuPrefab.transform.localPosition = Vector3.zero;
            DaoJuPrefab.transform.localScale = Vector3.one;
            MailBarPrefab = AuditPanelManager.PanelFindChild(gameObject, "MailBarPrefab");
            // The bar template stays hidden; only its clones in MailContainer are shown as mail
            // rows.
            MailBarPrefab.SetActive(false);
        }

        public void Show()
        {
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditMai1stPopPanel);
            currentChose = 0;
            // Bars left over from an earlier, longer list are hidden before the rebuild;
            // UpdateMails only turns on the first mailList.Count bars.
            CloseAll();
            UpdateMails();
        }

        private void CloseAll()
        {
            foreach (var item in mailobj)
            {
                item.SetActive(false);
            }
        }

        public void UpdateMails()
        {
            // While the panel is inactive in the hierarchy nothing is refreshed, including the
            // main panel's mail red point and the right-hand detail side.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            int length = AuditPlayerManager.Instance.currentPlayer.mailList.Count;
            // With no mail the selection becomes -1, the detail text is set to translated entry 14
            // and the reward icon is hidden; this branch returns before UpdateRightMails runs.
            if (length <= 0)
            {
                currentChose = -1;
                MailDetailText.text = LuaFramework.MCTranslator.GetTranslateContent(14);
                DaoJuPrefab.SetActive(false);
                return;
            }
            DaoJuPrefab.SetActive(true);
            // Bars are only added, never removed. For example, 5 mails and 3 existing children
            // give addNum 2, so two new bars are created, while 2 mails and 3 children create none
            // and reuse the first two.
            int addNum = length - MailContainer.transform.childCount;
            if (addNum > 0)
            {
                for (int i = 0; i < addNum; i++)
                {
                    GameObject temp = Instantiate(MailBarPrefab, MailContainer.transform);
                    temp.SetActive(true);
                    temp.transform.localPosition = Vector3.zero;
                    temp.transform.localScale = Vector3.one;
                    mailobj.Add(temp);
                }
            }
            // Only bars 0 to length-1 are filled here; any bars beyond that keep their previous
            // state unless CloseAll ran first.
            for (int i = 0; i < length; i++)
            {
                AuditMail Mail = AuditPlayerManager.Instance.currentPlayer.mailList[i];
                GameObject obj = mailobj[i];
                obj.SetActive(true);
                GameObject dayDue = AuditPanelManager.PanelFindChild(obj, "DayDueText");
                GameObject selectImage = AuditPanelManager.PanelFindChild(obj, "SelectImage");
                GameObject pointImage = AuditPanelManager.PanelFindChild(obj, "PointImage");
                GameObject notReadBG = AuditPanelManager.PanelFindChild(obj, "NotReadBG");
                GameObject redPoint = AuditPanelManager.PanelFindChild(obj, "RedPoint");

                // Passes the bar's index i so OnLeftClick knows which mail was picked.
                AuditPanelManager.AddClick(notReadBG, i, obj, OnLeftClick);
                AuditPanelManager.SetText(dayDue, Mail.mailTitle);
                selectImage.SetActive(i == currentChose);
                pointImage.SetActive(i == currentChose);
                // The red point stays visible until the mail is claimed, whether or not it has
                // rewards.
                redPoint.SetActive(!Mail.isGet);
            }
            // Claiming or deleting mails changes whether any mail is unclaimed, so the main
            // panel's mail button indicator is rechecked on every refresh.
            AuditPanelManager.Instance.mainPanel.OnCheckBottomBtnsRedPoint();
            UpdateRightMails();
        }

        /// <summary>
        /// Fills the right side from mailList[currentChose]. Only the first reward is drawn on the
        /// single item icon, even when a mail holds several rewards; the claim handlers still grant
        /// all of them.
        /// </summary>
        private void UpdateRightMails()
        {
            int length = AuditPlayerManager.Instance.currentPlayer.mailList.Count;
            if (length <= 0)
            {
                currentChose = -1;
                MailDetailText.text = LuaFramework.MCTranslator.GetTranslateContent(14);
                DaoJuPrefab.SetActive(false);
                GetBtn.SetActive(false);
                GetText.SetActive(false);
                return;
            }
            AuditMail Mail = AuditPlayerManager.Instance.currentPlayer.mailList[currentChose];
            MailDetailText.text = Mail.mailContent;
            // A mail whose rewards list is null or empty shows no item icon.
            if (Mail.rewards != null && Mail.rewards.Count > 0)
            {
                DaoJuPrefab.SetActive(true);
                AuditPanelManager.Instance.SetDaoJuImage(DaoJuPrefab, Mail.rewards[0].resType, Mail.rewards[0].resID);
                AuditPanelManager.Instance.SetDaoJuText(DaoJuPrefab, "x" + Mail.rewards[0].Num);
            }
            else
            {
                DaoJuPrefab.SetActive(false);
            }
            // Claim button and text are shown for unclaimed mail; the grey button and grey text
            // are shown for claimed mail, so exactly one pair is visible.
            GetBtn.SetActive(!Mail.isGet);
            GetText.SetActive(!Mail.isGet);
            GrayGetBtn.SetActive(Mail.isGet);
            GetGrayText.SetActive(Mail.isGet);
        }

        /// <summary>
        /// Moves the highlight and dot to the clicked bar, clearing them on all other bars up to
        /// mailList.Count, then redraws the right side for the new selection.
        /// </summary>
        private void OnLeftClick(GameObject go, GameObject fa, int index)
        {
            currentChose = index;
            for (int i = 0; i < AuditPlayerManager.Instance.currentPlayer.mailList.Count; i++)
            {
                GameObject obj = mailobj[i];
                GameObject selectImage = AuditPanelManager.PanelFindChild(obj, "SelectImage");
                GameObject pointImage = AuditPanelManager.PanelFindChild(obj, "PointImage");
                selectImage.SetActive(i == currentChose);
                pointImage.SetActive(i == currentChose);
            }
            UpdateRightMails();
        }

        private void OnCloseClick()
        {
            // The main panel's currencies and level are redrawn before hiding, so rewards claimed
            // here appear there.
            AuditPanelManager.Instance.mainPanel.UpdatePlayerInfo();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Deletes every mail, claimed or not, without granting any unclaimed reward, then resets
        /// the selection and rebuilds both sides.
        /// </summary>
        private void OnOneKeyDelBtnClick(GameObject go)
        {
            int length = AuditPlayerManager.Instance.currentPlayer.mailList.Count;
            if (length <= 0)
            {
                return;
            }
            else
            {
                AuditPlayerManager.Instance.currentPlayer.mailList.Clear();
                currentChose = -1;
                UpdateAllPanel();
                return;
            }
        }

        /// <summary>
        /// Claims all unclaimed mails at once, skipping those already marked isGet. A null entry
        /// logs an error and stops the whole handler before any resource is added.
        /// </summary>
        private void OnOneKeyGetBtnClick(GameObject go)
        {
            List<RewardData> getRewards = new List<RewardData>();
            for (int i = 0; i < AuditPlayerManager.Instance.currentPlayer.mailList.Count; i++)
            {
                AuditMail Mail = AuditPlayerManager.Instance.currentPlayer.mailList[i];
                if (Mail == null)
                {
                    Debug.LogError("邮件数据为空");
                    return;
                }
                else if (Mail.isGet == true)
                {
                    continue;
                }
                Mail.isGet = true;
                if (Mail.rewards.Count > 0)
                {
                    foreach (RewardData item in Mail.rewards)
                    {
                        getRewards.Add(item);
                    }
                }
                // The rewards are copied out first and the mail's list is then emptied, so a later
                // claim of the same mail grants nothing.
                Mail.rewards.Clear();
            }
            // All rewards are flattened into three parallel arrays of type, id and count. For
            // example, two mails with 1 and 2 rewards give length 3, filled in mail order.
            int length = getRewards.Count;
            ResourceTypeEnum[] resType = new ResourceTypeEnum[length];
            int[] resIds = new int[length];
            int[] resCount = new int[length];

            AuditPlayer player = AuditPlayerManager.Instance.currentPlayer;
            for (int i = 0; i < length; i++)
            {
                resType[i] = getRewards[i].resType;
                resIds[i] = getRewards[i].resID;
                resCount[i] = getRewards[i].Num;
                ResourceTool.Instance.AddResource(player, resType[i], resIds[i], resCount[i], 1, false);
            }
            // The reward popup opens only when at least one reward was collected.
            if (length > 0)
            {
                AuditPanelManager.Instance.getRewardPopPanel.Show(resType, resIds, resCount);
            }
            UpdateMails();
            UpdateRightMails();
        }

        /// <summary>
        /// Removes the selected mail, then selects the first remaining mail, or -1 when none are
        /// left, and rebuilds both sides.
        /// </summary>
        private void OnDelBtnClick(GameObject go)
        {
            int length = AuditPlayerManager.Instance.currentPlayer.mailList.Count;
            if (length <= 0)
            {
                return;
            }
            else
            {
                AuditPlayerManager.Instance.currentPlayer.mailList.RemoveAt(currentChose);
                length = AuditPlayerManager.Instance.currentPlayer.mailList.Count;
                if (length <= 0)
                {
                    currentChose = -1;
                }
                else
                {
                    currentChose = 0;
                }
                UpdateAllPanel();
                return;
            }
        }

        /// <summary>
        /// Claims the selected mail: each reward is added to the player and listed in the popup,
        /// then the mail is marked claimed and its rewards cleared. A mail without rewards is still
        /// marked claimed and no popup appears.
        /// </summary>
        private void OnGetBtnClick(GameObject go)
        {
            AuditMail Mail = AuditPlayerManager.Instance.currentPlayer.mailList[currentChose];
            if (Mail == null)
            {
                Debug.LogError("邮件数据为空");
                return;
            }
            int length = Mail.rewards.Count;

            if (length > 0)
            {
                ResourceTypeEnum[] resType = new ResourceTypeEnum[length];
                int[] resIds = new int[length];
                int[] resCount = new int[length];

                AuditPlayer player = AuditPlayerManager.Instance.currentPlayer;
                for (int i = 0; i < length; i++)
                {
                    resType[i] = Mail.rewards[i].resType;
                    resIds[i] = Mail.rewards[i].resID;
                    resCount[i] = Mail.rewards[i].Num;
                    ResourceTool.Instance.AddResource(player, resType[i], resIds[i], resCount[i], 1, false);
                }
                AuditPanelManager.Instance.getRewardPopPanel.Show(resType, resIds, resCount);
            }
            Mail.isGet = true;
            Mail.rewards.Clear();
            UpdateMails();
            UpdateRightMails();
        }

        /// <summary>
        /// Hides every bar before rebuilding, which matters after a delete. For example, 4 bars and
        /// 4 mails, minus one deleted mail, leave 3 mails, and the fourth bar stays hidden instead
        /// of showing stale text.
        /// </summary>
        private void UpdateAllPanel()
        {
            CloseAll();
            UpdateMails();
            UpdateRightMails();
        }
    }
}
