/*
 * Shows a scrolling list of work tasks, one item per entry in AuditFightManager's work config
 * list, paired by index with the current player's workList. MCLoopDrag calls UpdateItemInfo_Task
 * to draw each item with a 1-based index, and the click handlers change the player's gold and
 * level and then redraw that item by passing id + 1 back. A task is locked at level 0 and is
 * opened by paying its open cost. Once open it can be levelled up, or started, which runs a
 * CDTimer that drives RefreshFunc on each tick and EndFunc at the end. The isCountDown array, one
 * flag per task, is the shared state that stops a running task from being started again.
 */
using UnityEngine;
using UnityEngine.UI;
namespace AuditGame
{
    public class AuditTas1stPopPanel : MonoBehaviour
    {
        /// <summary>
        /// This initial value is overwritten in Awake by the work config count before SetPanelInfo
        /// or the isCountDown array use it.
        /// </summary>
        private int MAXTASKCOUNT = 5;
        private GameObject CloseButton;
        private MCLoopDrag mMCloopTool;
        private GameObject TaskPrefab;
        private int clickTaskID;
        /// <summary>
        /// One flag per work config, true from OnStartWorkClick until EndFunc; while it is set, the
        /// item's ClickArea is hidden and its time text and slider are left to RefreshFunc.
        /// </summary>
        private bool[] isCountDown;
        private void Awake()
        {
            CloseButton = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/Panel/CloseButton");
            AuditPanelManager.AddClick(CloseButton, OnCloseBtnClick);
            TaskPrefab = AuditPanelManager.PanelFindChild(this.gameObject, "TaskPrefab");
            // The list tool gets the item template, the start position and the draw callback here,
            // and SetPanelInfo later sets its item count from Show.
            this.mMCloopTool = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/Panel/ScrollView").GetComponent<MCLoopDrag>();
            this.mMCloopTool.LoadPrefab(this.TaskPrefab);
            this.mMCloopTool.SetStartPosition();
            this.mMCloopTool.AddUpdateItemInfo(UpdateItemInfo_Task);
            // Sizing from workConfList ties the item count and the isCountDown length to the
            // config, and the player's workList is indexed with the same numbers, so it needs at
            // least as many entries.
            MAXTASKCOUNT = AuditFightManager.Instance.workConfList.Count;
            this.isCountDown = new bool[MAXTASKCOUNT];

            for (int i = 0; i < MAXTASKCOUNT; i++)
            {
                this.isCountDown[i] = false;
            }
        }
        public void Show()
        {
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditTas1stPopPanel);
            this.SetPanelInfo();
        }
        private void SetPanelInfo()
        {
            // EndFunc makes this same call to refresh the list after a countdown ends.
            this.mMCloopTool.SetmaxIndex(MAXTASKCOUNT);
        }
        private void UpdateItemInfo_Task(GameObject obj, int index)
        {
            if (obj == null || !this.gameObject.activeInHierarchy)
                return;
            // The index arrives 1-based from MCLoopDrag and from the click handlers, which pass id
            // + 1; 0 and negative values draw nothing, and index 1 maps to config and work entry
            // 0.
            if (index <= 0)
                return;
            index -= 1;
            AuditWork work = AuditPlayerManager.Instance.currentPlayer.workList[index];
            AuditWorkConf workConf = AuditFightManager.Instance.workConfList[index];
            // Level 0 means locked. For example, with maxLevel 10 and level 10 the item shows the
            // MAX badge and hides the level-up and add-gold buttons.
            bool isOpen = work.level > 0;
            bool isMax = work.level >= workConf.maxLevel;

            GameObject BgWeapon = AuditPanelManager.PanelFindChild(obj, "BgWeapon");
            GameObject NotOpen = AuditPanelManager.PanelFindChild(obj, "NotOpen");
            GameObject btnImgJuman = AuditPanelManager.PanelFindChild(obj, "BgWeapon/MAX");
            GameObject btnUp = AuditPanelManager.PanelFindChild(obj, "BgWeapon/buttonUp");
            GameObject btnAddGold = AuditPanelManager.PanelFindChild(obj, "BgWeapon/AddGold");
            GameObject objClickBtnBox = AuditPanelManager.PanelFindChild(obj, "BgWeapon/ClickArea");

            BgWeapon.SetActive(isOpen);
            NotOpen.SetActive(!isOpen);
            btnImgJuman.SetActive(isOpen && isMax);
            btnUp.SetActive(!isMax);
            btnAddGold.SetActive(!isMax);
            // The start area is clickable only on an open task that has no countdown running.
            objClickBtnBox.SetActive(isOpen && !this.isCountDown[index]);

            // A locked task shows its name, duration and reward, and shows an open button only
            // when gold covers openCost; for example, 80 gold against an openCost of 100 shows the
            // grey cost and wires no click.
            if (!isOpen)
            {
                GameObject objTextName = AuditPanelManager.PanelFindChild(obj, "NotOpen/AtlasText/Name");
                GameObject objTextTime = AuditPanelManager.PanelFindChild(obj, "NotOpen/AtlasText/Time");
                GameObject objCost = AuditPanelManager.PanelFindChild(obj, "NotOpen/AtlasText/GetGold");
                GameObject buttonOk = AuditPanelManager.PanelFindChild(obj, "NotOpen/buttonUp");
                GameObject notGray = AuditPanelManager.PanelFindChild(obj, "NotOpen/NotGray");
                GameObject buttonNotEnough = AuditPanelManager.PanelFindChild(obj, "NotOpen/AtlasCommon/buttonNotEnough");
                GameObject objBtnInter = AuditPanelManager.PanelFindChild(obj, "NotOpen/AtlasText/Gray");
                AuditPanelManager.SetText(objTextName, workConf.name);
                AuditPanelManager.SetText(objTextTime, TimeTool.Instance.TimeTransformUpdate((int)workConf.addTime));
                AuditPanelManager.SetText(objCost, workConf.getGold.ToString());
                bool isEnough = AuditPlayerManager.Instance.currentPlayer.gold >= workConf.openCost;
                buttonOk.SetActive(isEnough);
                notGray.SetActive(isEnough);
                buttonNotEnough.SetActive(!isEnough);
                objBtnInter.SetActive(!isEnough);
                if (isEnough == true)
                {
                    GameObject objCostText = AuditPanelManager.PanelFindChild(obj, "NotOpen/NotGray/Cost");
                    AuditPanelManager.SetText(objCostText, workConf.openCost.ToString());
                    AuditPanelManager.AddClick(buttonOk, index, obj, OnTaskClick);
                }
                else
                {
                    GameObject objCostText = AuditPanelManager.PanelFindChild(obj, "NotOpen/AtlasText/Gray/GaryCost");
                    AuditPanelManager.SetText(objCostText, workConf.openCost.ToString());
                }

                // Returning here leaves the open-task texts and slider untouched for a locked
                // item.
                return;
            }
            GameObject level = AuditPanelManager.PanelFindChild(obj, "BgWeapon/AtlasText/TaskLv");
            GameObject name = AuditPanelManager.PanelFindChild(obj, "BgWeapon/AtlasText/Name");
            GameObject costText = AuditPanelManager.PanelFindChild(obj, "BgWeapon/buttonUp/buttonUp/Cost");
            GameObject goldText = AuditPanelManager.PanelFindChild(obj, "BgWeapon/AtlasText/GetGold");

            AuditPanelManager.SetText(level, "Lv." + work.level.ToString());
            AuditPanelManager.SetText(name, workConf.name);
            // Cost and reward are both looked up at the current level, matching what
            // OnLevelUpClick charges and what EndFunc pays.
            AuditPanelManager.SetText(costText, workConf.GetCostGoldByLevel(work.level).ToString());
            AuditPanelManager.SetText(goldText, workConf.GetRewardGoldByLevel(work.level).ToString());
            // The button is wired even at max level, where the SetActive call above has already
            // hidden it.
            AuditPanelManager.AddClick(btnUp, index, obj, OnLevelUpClick);

            // While a countdown runs, the time text and slider are not reset here, so a redraw
            // during work keeps the last values set by RefreshFunc.
            if (this.isCountDown[index] == false)
            {
                Slider bar = AuditPanelManager.PanelFindChild(obj, "BgWeapon/AtlasCommon/Slider").GetComponent<Slider>();
                GameObject time = AuditPanelManager.PanelFindChild(obj, "BgWeapon/AtlasText/Time");
                AuditPanelManager.SetText(time, TimeTool.Instance.TimeTransformUpdate((int)workConf.addTime));
                // A full bar and the full duration mark a task that is ready to start.
                bar.value = 1f;
                AuditPanelManager.AddClick(objClickBtnBox, index, obj, OnStartWorkClick);
            }

        }
        private void OnCloseBtnClick(GameObject obj)
        {
            this.gameObject.SetActive(false);
        }
        public void Test()
        {

        }
        /// <summary>
        /// Opens a task: the open cost is taken through SubResource, and only if that succeeds does
        /// the level go from 0 to 1. For example, an openCost of 100 with 150 gold leaves 50 gold
        /// and redraws the item as open.
        /// </summary>
        public void OnTaskClick(GameObject go, GameObject father, int id)
        {
            bool isPaid = ResourceTool.Instance.SubResource(AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, AuditFightManager.Instance.workConfList[id].openCost);
            if (isPaid == false)
                return;
            AuditPlayerManager.Instance.currentPlayer.workList[id].level++;
            this.UpdateItemInfo_Task(father, id + 1);
        }
        private void OnLevelUpClick(GameObject go, GameObject father, int id)
        {
            // The cost is read at the level before the increment, so at level 3 it charges
            // GetCostGoldByLevel(3) and the task becomes level 4. No maxLevel check is made here;
            // UpdateItemInfo_Task hides this button at max.
            int level = AuditPlayerManager.Instance.currentPlayer.workList[id].level;
            bool isPaid = ResourceTool.Instance.SubResource(AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, AuditFightManager.Instance.workConfList[id].GetCostGoldByLevel(level));
            if (isPaid == false)
                return;
            AuditPlayerManager.Instance.currentPlayer.workList[id].level++;
            this.UpdateItemInfo_Task(father, id + 1);
        }
        private void OnStartWorkClick(GameObject go, GameObject father, int id)
        {
            AuditWorkConf workConf = AuditFightManager.Instance.workConfList[id];
            // The flag is set before the redraw so the ClickArea is hidden at once and a second
            // start cannot be clicked.
            isCountDown[id] = true;
            CDTimer timer = new CDTimer();
            // The timer name carries the task id so each task gets its own countdown; father and
            // id go to RefreshFunc, and id goes to EndFunc.
            timer.StartCDTimer("AuditTas1stPopPanel" + id, (int)workConf.addTime, father, id, RefreshFunc, EndFunc);
            this.UpdateItemInfo_Task(father, id + 1);
        }
        /// <summary>
        /// Takes the seconds value and the item object from CDTimer, shows that time, and sets the
        /// slider to sec divided by the task's addTime.
        /// </summary>
        public void RefreshFunc(int sec, GameObject go, int id)
        {
            Slider bar = AuditPanelManager.PanelFindChild(go, "BgWeapon/AtlasCommon/Slider").GetComponent<Slider>();
            GameObject time = AuditPanelManager.PanelFindChild(go, "BgWeapon/AtlasText/Time");
            AuditPanelManager.SetText(time, TimeTool.Instance.TimeTransformUpdate(sec));
            bar.value = sec / AuditFightManager.Instance.workConfList[id].addTime;

        }
        /// <summary>
        /// The reward uses the level at the end of the countdown, so a level-up bought during work
        /// pays the higher reward. With no item object to redraw, it clears the flag and sets the
        /// item count again, as SetPanelInfo does.
        /// </summary>
        public void EndFunc(int index)
        {
            int level = AuditPlayerManager.Instance.currentPlayer.workList[index].level;
            ResourceTool.Instance.AddResource(AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, AuditFightManager.Instance.workConfList[index].GetRewardGoldByLevel(level), 1, false);
            isCountDown[index] = false;
            mMCloopTool.SetmaxIndex(MAXTASKCOUNT);
        }
    }
}
