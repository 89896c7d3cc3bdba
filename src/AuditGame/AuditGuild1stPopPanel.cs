/*
 * Runs a two-step tutorial overlay for players below guildLevel. Step1 hides every sibling panel
 * and moves the finger and the touch area onto TaskBtn. A tap on the touch area goes to Next,
 * which opens the quest list and points at the first work whose level is 0. The second tap hides
 * the overlay, starts that work through the task panel, saves the player and resets stepid and
 * isUnderway so that StartGuild, for example from GoldChange, can run the guide again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AuditGame
{
    public class AuditGuild1stPopPanel : MonoBehaviour
    {
		private GameObject finger;
        public GameObject TaskBtn;
		public GameObject TaskListUIParentObj;
        private GameObject buttonTouch;
        private GameObject parentObj;
		public int guildLevel;

        /// <summary>
        /// True from Step1 until the second tap, so StartGuild does not restart a guide that is
        /// already showing.
        /// </summary>
        private bool isUnderway;

        private StepEnum stepid;

        private List<AuditWork> workData = new List<AuditWork>();
        private List<AuditWorkConf> workConf = new List<AuditWorkConf>();

        private List<GameObject> OtherPanel = new List<GameObject>();

		void OnEnable()
        {
            // Each time the panel is enabled the overlay stays hidden until a step shows it.
            parentObj = AuditPanelManager.PanelFindChild(this.gameObject, "NormalPanel");
            parentObj.SetActive(false);
        }
        void LoadWorkData()
        {
            workData = AuditPlayerManager.Instance.currentPlayer.workList;
            workConf = AuditFightManager.Instance.workConfList;
        }

        void Awake()
        {
            finger = AuditPanelManager.PanelFindChild(this.gameObject, "NormalPanel/AtlasCommon/XinShouYinDao_ShouZhi");
            buttonTouch = AuditPanelManager.PanelFindChild(this.gameObject, "NormalPanel/AtlasCommon/buttonTouch");

            stepid = StepEnum.Step1;
            AuditPanelManager.AddClick(buttonTouch, Next);

			// Each sibling under the same parent is recorded, so CloseOtherPanel can hide them
			// all.
			Transform _parentTrans = gameObject.transform.parent;
			for(int i= 0;i<_parentTrans.childCount;i++)
            {
				if(_parentTrans.GetChild(i).gameObject == this.gameObject)
                {
                    continue;
                }
				OtherPanel.Add(_parentTrans.GetChild(i).gameObject);
            }
                     

        }
		// Use this for initialization
		void Start()
        {
            // Players already at guildLevel never see the guide. The object is deactivated, and
            // StartGuild needs it active.
            if (AuditPlayerManager.Instance.currentPlayer.level >= guildLevel)
            {
				gameObject.SetActive(false);
				return;
			}

			StartGuild();
		}

		#region Guide Step
		public void StartGuild()
		{
			// Starts at the first step while the guide is open, the player is below guildLevel (as
			// Start and Step2 check) and no step is under way.
			if (gameObject.activeInHierarchy && !isUnderway && AuditPlayerManager.Instance.currentPlayer.level < guildLevel)
			{
				Step1(0);
			}
		}

        void Next(GameObject go)
        {
            switch(stepid)
            {
                case StepEnum.Step1:
                {
                        // Opens the quest list before Step2 points into it.
                        AuditPanelManager.Instance.mainPanel.OnQuestClick(null);
                        stepid = StepEnum.Step2;
                        LoadWorkData();
                        Step2();
                    }
                    break;
                case StepEnum.Step2:
                    {
                        parentObj.SetActive(false);
                        int childId = GetWorkId();
                        if (childId != -1)
                        {
                            DoRealStart(childId);
                        }
                        isUnderway = false;

                        // Back to Step1 with isUnderway false, so the next StartGuild shows the
                        // guide again.
                        stepid = StepEnum.Step1;
                    }
                    break;
            }
        }

        public void GoldChange()
        {
            StartGuild();
        }

        #endregion
        public void Show()
        {
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditGuild1stPopPanel);
        }

        void CloseOtherPanel()
        {
            for (int i = 0; i < OtherPanel.Count; i++)
            {
                OtherPanel[i].SetActive(false);
            }
        }

        #region Step
        public void Step1(int param)
        {
            isUnderway = true;
            CloseOtherPanel();
            SetFingerPos(TaskBtn.transform.position);

        }

        public void Step2()
        {
            // If the level has been reached or no work is at level 0, the finger stays where Step1
            // put it.
            if (AuditPlayerManager.Instance.currentPlayer.level >= guildLevel)
            {
                return;
            }
            int childId = GetWorkId();
            if(childId == -1)
            {
                return;
            }
            
            Vector3 vet3 = GetStep2(childId);
            SetFingerPos(vet3);
        }

        private Vector3 GetStep2(int childid ,bool isUpdate = false)
        {
			// The work id is used directly as a child index into the task list. If the row's
			// NotOpen part is shown the finger points at its unlock button, otherwise at the row
			// itself.
			GameObject childObj = TaskListUIParentObj.transform.GetChild(childid).gameObject;

			GameObject notOpenPanel = AuditPanelManager.PanelFindChild(childObj, "NotOpen");

			GameObject openButton = AuditPanelManager.PanelFindChild(childObj, "NotOpen/buttonUp");

			Vector3 vet3;
			if (notOpenPanel.activeSelf)
			{
				vet3 = openButton.transform.position;
			}
			else
			{
				vet3 = TaskListUIParentObj.transform.GetChild(childid).transform.position;
			}
            return vet3;
		}

		private void DoRealStart(int childid)
		{
			GameObject childObj = TaskListUIParentObj.transform.GetChild(childid).gameObject;

			GameObject notOpenPanel = AuditPanelManager.PanelFindChild(childObj, "NotOpen");

			GameObject openButton = AuditPanelManager.PanelFindChild(childObj, "NotOpen/buttonUp");

			// Passes the unlock button, the row and its index to the task panel as a click would,
			// then saves the player.
			AuditPanelManager.Instance.taskPopPanel.OnTaskClick(openButton, childObj, childid);

			AuditPlayerManager.Instance.SavePlayer();
        }

		private int GetWorkId()
		{
			// Returns the workid of the first work at level 0, or -1 when there is none.
			List<AuditWork> workData = AuditPlayerManager.Instance.currentPlayer.workList;
			for (int i = 0; i < workData.Count; i++)
			{
				if (workData[i].level == 0)
				{
					return workData[i].workid;
				}
			}
			return -1;
		}

        void SetFingerPos(Vector3 vet3)
        {
            // z is set to 0, and the touch area follows the finger so that the tap lands on the
            // highlighted spot.
            finger.transform.position = new Vector3(vet3.x, vet3.y, 0);
            buttonTouch.transform.position = new Vector3(vet3.x, vet3.y, 0);
            parentObj.SetActive(true);
        }



		#endregion
	}
}
