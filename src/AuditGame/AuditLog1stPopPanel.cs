/*
 * Drives a seven-day sign-in reward panel. Awake fills seven reward slots once, each with a pooled
 * entry showing that day's Diamond amount, plus an extra card entry on day 7. SetPanelInfo decides
 * from the stored sign date whether today's reward is already claimed and marks the days reached
 * with overlays. OnGetBtnClick records today, advances the progress, grants the rewards and shows
 * them in the reward popup.
 */
namespace AuditGame
{
	using UnityEngine;

	public class AuditLog1stPopPanel : MonoBehaviour {

		private GameObject CloseButton;

		private GameObject btnQianDao;
		private GameObject textQDLQName;
		private GameObject textTiShi;
		private GameObject modelName;

		private GameObject imageEw;

		#region 道具

		/// <summary>
		/// Element j belongs to day j+1.
		/// </summary>
		private GameObject[] daoJuObj = new GameObject[7];
		private GameObject[] daoJuPos = new GameObject[7];
		private GameObject[] daoJuPosFather = new GameObject[7];
		private GameObject[] btnDangBan = new GameObject[7];

		#endregion

		private void Awake()
		{
			CloseButton = AuditPanelManager.PanelFindChild (this.gameObject,"AtlasCommon/BtnClose");
			AuditPanelManager.AddClick (CloseButton, OnCloseBtnClick);

			btnQianDao = AuditPanelManager.PanelFindChild (this.gameObject,"AtlasCommon/BtnConfirm");
			AuditPanelManager.AddClick(btnQianDao, OnGetBtnClick);; 

			textQDLQName =  AuditPanelManager.PanelFindChild (this.gameObject,"AtlasText/ConFirmText");
			textTiShi  = AuditPanelManager.PanelFindChild (this.gameObject,"AtlasText/TiShiYiQianDao");
			modelName = AuditPanelManager.PanelFindChild (this.gameObject,"AtlasText/QiModelName");

	        // This overlay is shown only once progress reaches seven.
	        imageEw = AuditPanelManager.PanelFindChild (this.gameObject,"AtlasCommon/Scrollview/viewport/container/DangBan8");

			for (int i = 1; i <= 7; i++)
			{
				int j = i - 1;
				daoJuPosFather[j] = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/Scrollview/viewport/container/DaoJuPos" + i + "/GridContent");
				daoJuPos[j] = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/Scrollview/viewport/container/DaoJuPos" + i + "/GridContent/WuPinArea");
				GameObject name = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/WuPinItem/WuPinName"+i);
				btnDangBan[j] = AuditPanelManager.PanelFindChild(this.gameObject,"AtlasCommon/Scrollview/viewport/container/DangBan"+i);

				GameObject daoju = GameObject.Instantiate(AuditPanelManager.Instance.GetDaoju(), daoJuPos[j].transform);

				daoju.SetActive(true);
				daoju.transform.localPosition = Vector3.zero;
				daoju.transform.localScale = Vector3.one;
				daoju.name = "DaoJuPrefab";

				AuditPanelManager.Instance.SetDaoJuFrameState(daoju, false);

				// Child 1 of WuPinArea is taken as the item object; only its name is used later,
				// to find the matching child inside each pooled copy.
				daoJuObj[j] = daoJuPos[j].transform.GetChild(1).gameObject;

				// If WuPinArea already has a pool, its spawned entries are cleared and that pool
				// is reused. Otherwise a new pool is added to GridContent, with WuPinArea as the
				// template and GridContent as the parent. The template is hidden either way, so
				// only spawned copies show.
				MCSpawnPool pool = daoJuPos[j].GetComponent<MCSpawnPool>();
				if (pool != null)
				{
					pool.DestroyAll();
				}

				daoJuPos[j].SetActive(false);
				if (pool == null)
				{
					pool = daoJuPosFather[j].AddComponent<MCSpawnPool>();
				    pool.Init(daoJuPos[j].transform, daoJuPosFather[j].transform);
				}

				GameObject obj = pool.Instantiate().gameObject;
				GameObject woju =  AuditPanelManager.PanelFindChild (obj, daoJuObj [j].name);
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.SetActive(true);


				 name =  AuditPanelManager.PanelFindChild (obj, "WuPinName");
				AuditPanelManager.SetText (name, LuaFramework.MCTranslator.GetTranslateContent (13));
				// The amount scales with the day; for example, day 3 shows x3000, matching what
				// OnGetBtnClick grants.
				AuditPanelManager.Instance.SetDaoJuText(woju, "x" + (i * 1000).ToString ());

				// The seventh day (j == 6) gets a second entry for one card of id 0, matching the
				// extra grant on day 7.
				if (j == 6) {
					obj = pool.Instantiate().gameObject;
					woju = AuditPanelManager.PanelFindChild (obj, daoJuObj [j].name);
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = Vector3.zero;
					obj.SetActive (true);


					name = AuditPanelManager.PanelFindChild (obj, "WuPinName");
					AuditPanelManager.SetText (name, LuaFramework.MCTranslator.GetTranslateContent (15));
					AuditPanelManager.Instance.SetDaoJuText (woju, "x" +1);
					AuditPanelManager.Instance.SetDaoJuImage (woju, ResourceTypeEnum.Card, 0);
				}

			}

		}

		/// <summary>
		/// 外部调用方法
		/// </summary>
		public void Show()
		{
			AuditPanelManager.Instance.ShowPop(PanelEnum.AuditLog1stPopPanel);

			SetPanelInfo();
		}

		// <summary>
		/// 页面加载显示数据
		/// </summary>
		private void SetPanelInfo()
		{
		     // Must run before signProgress is read, because on a new day after a completed week
		     // it resets progress to 0.
		     SetBtnStateForGetState();

			int qdts = AuditPlayerManager.Instance.currentPlayer.signProgress;

		    if (qdts >=7)
		    {
		        imageEw.SetActive(true);
		    }
		    else
		    {
		        imageEw.SetActive(false);
		    }
            
			for (int i = 0; i < 7; i++)
			{
				// Each day up to the current progress gets its overlay; for example, progress 3
				// shows the overlays for days 1 to 3.
				btnDangBan[i].SetActive(i + 1 <= qdts);
			}
		}

		private void SetBtnStateForGetState ()
		{
			int qdts = AuditPlayerManager.Instance.currentPlayer.signProgress;
			// Dates are compared as local-time yyyyMMdd strings, so a claim counts once per
			// calendar day.
			string currqd = System.DateTime.Now.ToString ("yyyyMMdd");
			string lastqd = AuditPlayerManager.Instance.currentPlayer.signDate;

			bool isLing = true;

			// A different stored date means today is unclaimed. Progress is reset only when it is
			// exactly 7, so a finished week starts over on the next day.
			if (lastqd != currqd) {
				if (qdts == 7) {
					AuditPlayerManager.Instance.currentPlayer.signProgress = 0;
				}
				isLing = false;

			}

			textTiShi.SetActive(isLing);
			btnQianDao.SetActive(!isLing);
			textQDLQName.SetActive(!isLing);
		}

		/// <summary>
		/// 页面关闭 按钮事件
		/// </summary>
		/// <param name="obj"></param>
		private void OnCloseBtnClick(GameObject obj)
		{
            gameObject.SetActive(false);
		}

		private void OnGetBtnClick(GameObject obj)
		{
			AuditPlayerManager.Instance.currentPlayer.signDate = System.DateTime.Now.ToString ("yyyyMMdd");

			int qdts = AuditPlayerManager.Instance.currentPlayer.signProgress;
			int nowqd = qdts + 1;

			AuditPlayerManager.Instance.currentPlayer.signProgress = nowqd;

			int rewardCount = 1;
			// Day n grants n * 1000 Diamond; for example, the third claim gives 3000.
			ResourceTool.Instance.AddResource (AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, nowqd * 1000,1,false);

			if (nowqd == 7) {
				rewardCount++;
				ResourceTool.Instance.AddResource (AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Card, 0, 1,1,false);
			}
				

			// These arrays repeat the AddResource grants above for the popup, so the two must be
			// changed together: one entry normally, two on day 7.
			ResourceTypeEnum[] rewardTypes = new ResourceTypeEnum[rewardCount];
			int[] rewardIds = new int[rewardCount];
			int[]rewardCounts = new int[rewardCount];

			for (int i = 0; i < rewardCount; i++) {
				if (i == 0) {
					rewardTypes [i] = ResourceTypeEnum.Currency;
					rewardIds[i] =(int)ResourceIDEnum.Diamond;
					rewardCounts [i] = nowqd * 1000;
				}else if(i == 1){
					rewardTypes [i]  = ResourceTypeEnum.Card;
					rewardIds[i] =0;
					rewardCounts [i] = 1;
				}
			}

			AuditPanelManager.Instance.getRewardPopPanel.Show (rewardTypes,rewardIds,rewardCounts);

			// signDate now equals today, so the refresh hides the claim button and shows the
			// claimed notice.
			SetPanelInfo();
		}
	}
}
