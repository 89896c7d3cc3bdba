/*
 * Shows a win or lose popup after a fight and reports back to the caller when the popup is
 * dismissed. The caller passes a FightResult and a callback to Show. The panel shows through
 * AuditPanelManager and toggles the Win or Lose subtree, filling the dungeon name and difficulty
 * only on a win. A tap on the background object hides the popup and then runs the stored callback.
 */
using System;
using AuditGame;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    public class FightResult
    {
        public bool isPlayerWin;
        public string DungeonName;
        public string DungeonDiff;
    }

    public class FightResultPopPanel : BasePanel<FightResultPopPanel>
    {
        private GameObject WinPanel;
        private GameObject WinPanel_DungeonName;
        private GameObject WinPanel_DungeonDiff;
        private GameObject LosePanel;
        private GameObject BgObj;

        /// <summary>
        /// Set by Show(result, callBack); while it is null, OnShow only logs an error and leaves
        /// the subtrees and the click handler untouched.
        /// </summary>
        private FightResult mResult;

        private Action mCloseCallback;

        void Awake()
        {
            WinPanel = PanelFindChild(gameObject, "Win");
            WinPanel_DungeonName = PanelFindChild(WinPanel, "AtlasText/DungeonName");
            WinPanel_DungeonDiff = PanelFindChild(WinPanel, "AtlasText/DungeonDiff");
            LosePanel = PanelFindChild(gameObject, "Lose");
            BgObj = PanelFindChild(gameObject, "Bg");
        }

        public override void Show()
        {
            AuditPanelManager.Instance.ShowPop(PanelEnum.FightResultPopPanel);
            OnShow();
        }

        protected override void OnShow()
        {
            if (mResult == null)
            {
                Debug.LogError("战斗结果为空");
                return;
            }

            if (mResult.isPlayerWin)
            {
                WinPanel.SetActive(true);
                LosePanel.SetActive(false);
                SetText(WinPanel_DungeonName, mResult.DungeonName);
                SetText(WinPanel_DungeonDiff, mResult.DungeonDiff);
            }
            else
            {
                WinPanel.SetActive(false);
                LosePanel.SetActive(true);
            }

            // The background object is the close control here; it routes to OnReturnClick.
            AddClick(BgObj, OnClickAnyButton2Close, new object[0]);
        }

        void OnClickAnyButton2Close(GameObject arg1, object[] arg2)
        {
            OnReturnClick();
        }

        public void Show(FightResult result, Action callBack)
        {
            mResult = result;
            Show();
            // The callback is stored after Show returns, which works because OnShow does not read
            // it.
            mCloseCallback = callBack;
        }

        public override void OnReturnClick()
        {
            // The panel is hidden before the callback runs, so the callback sees it already
            // inactive; with no callback, closing only hides the popup.
            gameObject.SetActive(false);
            if (mCloseCallback != null)
                mCloseCallback();
        }
    }
}
