/*
 * Manages a six-slot battle lineup for the current player's pets. Awake builds six slot cards from
 * a hidden template, and SetPanelInfo redraws them from each pet's isGoFight and fightPos fields:
 * it first resets every slot to an empty add-card state, then fills the occupied ones. Clicking an
 * empty slot stores it in lastIndex and opens a picker of pets not yet fighting. Choosing a pet
 * places it in that slot and moves the picker on to the next free slot. Filled slots offer a
 * gold-paid level-up and a button that takes the pet out of the lineup. The player is saved when
 * the picker closes, on the close button, and whenever the panel is disabled.
 */
namespace AuditGame
{
	using UnityEngine;
	using System.Collections.Generic;

	public class AuditLin1stPopPanel : MonoBehaviour {

		private GameObject CloseButton;
		private GameObject DigimonCount;

		private GameObject LoadDataBtn = null;
		private GameObject LoadDataTenBtn = null;
		private GameObject LoadDataHunBtn = null;

		private GameObject SoldierPrefab = null;
		private GameObject AddCardPanel = null;

		private GameObject AcpCloseBtn = null;

		private bool[] mIsInScreen = new bool[12];
		private bool[] IsShowLeftSoldier = new bool[12];

		private MCLoopDrag mMCloopTool;
		private int LineUpMaxCapacity;//容量上限

		/// <summary>
		/// Taken from the current player in OnEnable; positions in this list are the pet indices
		/// passed to the click handlers below.
		/// </summary>
		private List<AuditPet> curpetList;
		private RectTransform AddCardPanel_ScrollRect = null;

		/// <summary>
		/// One instantiated slot card per lineup position; element i is the card for fightPos i.
		/// </summary>
		private GameObject[] soldierItems = null;


		private void OnEnable()
		{
			// Re-read on every enable, so the picker and handlers use whatever pet list the
			// current player has at that time.
			curpetList = AuditPlayerManager.Instance.currentPlayer.petList;
		}

		private void OnDisable()
		{
			// Persists lineup and level changes whenever the panel is hidden, including through
			// OnCloseBtnClick's SetActive(false).
			AuditPlayerManager.Instance.SavePlayer ();
		}

		private void Awake()
		{
			CloseButton = AuditPanelManager.PanelFindChild (this.gameObject,"AtlasCommon/Bg/ButtonClose");
			AuditPanelManager.AddClick (CloseButton, OnCloseBtnClick);

			DigimonCount = AuditPanelManager.PanelFindChild (this.gameObject, "AtlasText/count");

			// Slot count; isGoFight, soldierItems and the slot loops all size from this, so it
			// must be set before they are created.
			LineUpMaxCapacity = 6;

			AddCardPanel = AuditPanelManager.PanelFindChild (this.gameObject, "AtlasCommon/AddCardPanel");
			AddCardPanel.SetActive (false);

			AcpCloseBtn = AuditPanelManager.PanelFindChild (this.gameObject, "AtlasCommon/AddCardPanel/ButtonClose");
			AuditPanelManager.AddClick (AcpCloseBtn, OnAcpCloseBtnClick);

			GameObject container = AuditPanelManager.PanelFindChild (this.gameObject, "AtlasCommon/AddCardPanel/ScrollView/viewport/Container");
			AddCardPanel_ScrollRect = container.GetComponent<RectTransform> ();

			isGoFight = new bool[LineUpMaxCapacity];

			for (int i = 0; i < LineUpMaxCapacity; ++i)
			{
				mIsInScreen [i] = false;
				IsShowLeftSoldier [i] = false;
			}

			SoldierPrefab = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/Bg/ScrollView/viewport/Container/HeroPrefab");
			SoldierPrefab.SetActive (false);

			// The item is added to the template before cloning, so every slot card below carries
			// its own child named DaoJuPrefab, which SetPanelInfo looks up by that name.
			Transform daojuPos =  AuditPanelManager.PanelFindChild (SoldierPrefab, "BgWeapon/CommonPos").transform;
			GameObject daoju = GameObject.Instantiate (AuditPanelManager.Instance.GetDaoju (), daojuPos);
			daoju.SetActive (true);
			daoju.transform.localPosition = Vector3.zero;
			daoju.transform.localScale = Vector3.one;
			daoju.name = "DaoJuPrefab";

			soldierItems = new GameObject[LineUpMaxCapacity];

			for (int i = 0; i < LineUpMaxCapacity; i++) {
				GameObject item = GameObject.Instantiate (SoldierPrefab);
				// Clones share the template's parent container; the template itself stays hidden
				// and is never used as a slot.
				item.transform.SetParent (SoldierPrefab.transform.parent);
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;
				soldierItems [i] = item;
				item.SetActive (true);
			}
		}

		/// <summary>
		/// 外部调用方法
		/// </summary>
		public void Show()
		{
			AuditPanelManager.Instance.ShowPop (PanelEnum.AuditLin1stPopPanel);

			SetPanelInfo ();
		}

		// <summary>
		/// 页面加载显示数据
		/// </summary>
		private void SetPanelInfo()
		{
			List<AuditPet> fightlist = new List<AuditPet> ();

			// Rebuilt from scratch on each refresh: an entry is true when some fighting pet's
			// fightPos points at it. A fighting pet's fightPos must lie between 0 and
			// LineUpMaxCapacity-1, or the indexing throws.
			isGoFight = new bool[LineUpMaxCapacity];
			for (int i = 0; i < AuditPlayerManager.Instance.currentPlayer.petList.Count; i++) {
				AuditPet pet = AuditPlayerManager.Instance.currentPlayer.petList [i];
				if (pet.isGoFight) {
					fightlist.Add (pet);
					isGoFight[pet.fightPos] = true;
				}
			}

			// Shows fighting pets over capacity; for example, three pets in the lineup gives 3/6.
			AuditPanelManager.SetText(DigimonCount, fightlist.Count + "/" + LineUpMaxCapacity);
			AuditPlayer player = AuditPlayerManager.Instance.currentPlayer;

			// The first pass resets all six cards to the empty state and wires AddCard with the
			// slot index, which OnAddCardClick reads from args[0]; the second pass then overwrites
			// only the occupied slots.
			for (int i = 0; i < LineUpMaxCapacity; i++) {
				GameObject Pspawn =  soldierItems [i];
				GameObject daoju = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon");
				GameObject addCard = AuditPanelManager.PanelFindChild (Pspawn, "AddCard");
				GameObject haveOpen = AuditPanelManager.PanelFindChild (Pspawn, "NotOpen");

				GameObject touchArea = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/ClickInfoArea");
				GameObject btn = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/NotGoFightBtn");
				// Any remove button opened by OnPrefabTouchBtnClick is hidden again on each
				// refresh.
				btn.SetActive (false);

				AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasCommon/DEF").SetActive (false);
				AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasCommon/MAG").SetActive (false);

				AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasText/DEF").SetActive (false);
				AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasText/MAG").SetActive (false);

				daoju.SetActive (false);
				addCard.SetActive (true);
				haveOpen.SetActive (false);

				AuditPanelManager.AddClick (addCard, OnAddCardClick, i);

			}


			// A pet's card is chosen by its fightPos rather than its order in fightlist, so each
			// pet stays in the slot it was given.
			for (int i = 0; i < fightlist.Count; i++) {
				AuditPet pet = fightlist [i];
				GameObject Pspawn =  soldierItems[pet.fightPos];

				GameObject daoju = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon");
				GameObject addCard = AuditPanelManager.PanelFindChild (Pspawn, "AddCard");
				GameObject haveOpen = AuditPanelManager.PanelFindChild (Pspawn, "NotOpen");

				GameObject touchArea = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/ClickInfoArea");
				GameObject btn = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/NotGoFightBtn");

				GameObject name = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasText/Name");
				GameObject atk = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasText/ATK");
				GameObject hp = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasText/Hp");

				GameObject DaoJuPrefab = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/CommonPos/DaoJuPrefab");

				GameObject sj = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasText/buttonUp/Text");
				GameObject addBtn = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/AtlasCommon/buttonUp");


				GameObject level = AuditPanelManager.PanelFindChild (Pspawn, "BgWeapon/CommonPos/DaoJuPrefab/TianFuLv");

				int curLevel = pet.level;
				int curCardid = pet.cardid;

				daoju.SetActive (true);
				addCard.SetActive (false);
				haveOpen.SetActive (false);

				// curCardid must be a valid index into petConfList; the level-dependent cost,
				// attack and HP all come from this config.
				AuditPetConf detailPet = AuditFightManager.Instance.petConfList [curCardid];

				AuditPanelManager.SetText (name, detailPet.name);
				// The button text shows the gold price of the next level-up, the same value
				// OnAddLevelClick charges.
				AuditPanelManager.SetText (sj, detailPet.GetCostByLevel(curLevel) .ToString ());
				AuditPanelManager.SetText (atk, detailPet.GetAttackByLevel(curLevel) .ToString ());
				AuditPanelManager.SetText (hp, detailPet.GetHpByLevel (curLevel).ToString ());
				AuditPanelManager.SetText (level, "Lv." + curLevel);

				AuditPanelManager.Instance.SetDaoJuImage (DaoJuPrefab, ResourceTypeEnum.Card,  curCardid);

				// Handlers receive the pet's position in curpetList rather than the pet itself, so
				// that position must not change before the next refresh.
				int petIndex = curpetList.IndexOf (pet);

				AuditPanelManager.AddClick (addBtn, petIndex, Pspawn, OnAddLevelClick);

				AuditPanelManager.AddClick(touchArea, petIndex, daoju, OnPrefabTouchBtnClick);
			}
		}


		/// <summary>
		/// 页面关闭 按钮事件
		/// </summary>
		/// <param name="obj"></param>
		private void OnCloseBtnClick(GameObject obj)
		{
			gameObject.SetActive(false);
			AuditPlayerManager.Instance.SavePlayer ();
		}

		private void OnAcpCloseBtnClick(GameObject go)
		{
			AddCardPanel.SetActive (false);

			// Redraws the cards, because OnGoFightClick updates only pet data and the isGoFight
			// array.
			SetPanelInfo ();
			AuditPlayerManager.Instance.SavePlayer ();//储存
		}

		/// <summary>
		/// Level-up for the pet at petList position index; fa is that pet's slot card. Gold equal
		/// to GetCostByLevel at the current level is deducted first. For example, at level 3 the
		/// player pays the level-3 cost, the pet becomes level 4, and the button then shows the
		/// level-4 cost for the next upgrade.
		/// </summary>
		private void OnAddLevelClick(GameObject go, GameObject fa, int index)
		{
			int curCardid = AuditPlayerManager.Instance.currentPlayer.petList [index].cardid;
			int curLevel = AuditPlayerManager.Instance.currentPlayer.petList [index].level;

			AuditPetConf detailPet = AuditFightManager.Instance.petConfList [curCardid];

			//扣除费用
			bool isAdd = ResourceTool.Instance.SubResource (AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, detailPet.GetCostByLevel(curLevel));

			// When SubResource returns false, the level and the card texts stay as they were.
			if (isAdd == false) {
				return;
			}

			AuditPlayerManager.Instance.currentPlayer.petList [index].level++;

			curLevel = AuditPlayerManager.Instance.currentPlayer.petList [index].level;
			GameObject atk = AuditPanelManager.PanelFindChild (fa, "BgWeapon/AtlasText/ATK");
			GameObject hp = AuditPanelManager.PanelFindChild (fa, "BgWeapon/AtlasText/Hp");
			GameObject sj =AuditPanelManager.PanelFindChild (fa, "BgWeapon/AtlasText/buttonUp/Text");

			GameObject level = AuditPanelManager.PanelFindChild (fa, "BgWeapon/CommonPos/DaoJuPrefab/TianFuLv");

			AuditPanelManager.SetText (sj, detailPet.GetCostByLevel(curLevel) .ToString ());
			AuditPanelManager.SetText (atk, detailPet.GetAttackByLevel(curLevel) .ToString ());
			AuditPanelManager.SetText (hp,detailPet.GetHpByLevel (curLevel).ToString ());
			AuditPanelManager.SetText (level, "Lv." + curLevel);
		}

		/// <summary>
		/// Opens the pet picker for a slot. Old entries are destroyed, and then either the
		/// all-fighting notice is shown or one entry is built for each pet outside the lineup,
		/// using the hidden ElfSelectPrefab template.
		/// </summary>
		private void OnAddCardClick(GameObject go, params object[] args)
		{
			// Kept so OnGoFightClick knows the target slot after the picker's button is pressed.
			lastIndex = (int)args [0];
			AddCardPanel.SetActive (true);

			GameObject container =  AuditPanelManager.PanelFindChild (this.gameObject,"AtlasCommon/AddCardPanel/ScrollView/viewport/Container");
			// GameObject.Destroy takes effect at the end of the frame, so childCount does not
			// shrink during this loop and every old entry is reached.
			for (int i = 0; i < container.transform.childCount; i++) {
				GameObject.Destroy (container.transform.GetChild (i).gameObject);
			}

			GameObject allFightText =  AuditPanelManager.PanelFindChild (this.gameObject,"AtlasCommon/AddCardPanel/AllFightText");

			// The template is a sibling of Container rather than its child, so the cleanup loop
			// above does not destroy it.
			GameObject prefab = AuditPanelManager.PanelFindChild (this.gameObject, "AtlasCommon/AddCardPanel/ScrollView/viewport/ElfSelectPrefab");
			prefab.SetActive (false);

			// IsAllGoFight is also true when the player has no pets, so an empty list shows the
			// notice as well.
			if (IsAllGoFight() == true) {
				allFightText.SetActive (true);
				return;

			}

			allFightText.SetActive (false);
			for (int i = 0; i < curpetList.Count; i++) {
				AuditPet pa = curpetList [i];

				if (pa.isGoFight == true) {
					continue;
				}

				GameObject obj = GameObject.Instantiate(prefab);

				obj.transform.SetParent (container.transform);
				// After reparenting, world x and y are kept and world z is set to 0.
				Vector3 position = obj.transform.position;
				Vector3 flatPosition = new Vector3 (position.x, position.y, 0);
				obj.transform.position = flatPosition;
				obj.transform.localScale = Vector3.one;

				GameObject img =  AuditPanelManager.PanelFindChild (obj, "AtlasCommon/elfImg");
				int curCardid = pa.cardid;
				string imgname = AuditFightManager.Instance.petConfList [curCardid].iconName;
				AuditPanelManager.SetImage (img,TextureTag.Head, imgname);

				AuditPetConf detailPet = AuditFightManager.Instance.petConfList [curCardid];

				int level = pa.level;
				GameObject hp = AuditPanelManager.PanelFindChild (obj, "AtlasText/Hp");
				AuditPanelManager.SetText (hp, detailPet.GetHpByLevel (level).ToString ());

				GameObject Atk = AuditPanelManager.PanelFindChild (obj, "AtlasText/ATK");
				AuditPanelManager.SetText (Atk, detailPet.GetAttackByLevel (level).ToString ());

				GameObject nameText = AuditPanelManager.PanelFindChild (obj, "AtlasText/Name");
				AuditPanelManager.SetText (nameText, detailPet.name);

				GameObject fightBtn = AuditPanelManager.PanelFindChild (obj, "AtlasCommon/ButtonGoFight");

				// The button is bound to the pet's position in curpetList; OnGoFightClick uses it
				// together with lastIndex as the target slot.
				AuditPanelManager.AddClick (fightBtn, this.curpetList.IndexOf(pa), OnGoFightClick);

				obj.SetActive (true);
			}
		}


		/// <summary>
		/// Adds the chosen pet to the lineup at lastIndex, then reopens the picker for the lowest
		/// free slot so several pets can be placed in a row.
		/// </summary>
		private void OnGoFightClick(GameObject go, int index)
		{
			int fightNum = 0;
			foreach (AuditPet item in curpetList) {
				if (item.isGoFight == true) {
					fightNum++;
				}
			}

			// Refused with tip 235 once as many pets are fighting as there are slots.
			if (fightNum >= LineUpMaxCapacity) {
				//提示最多带牌
				AuditPanelManager.Instance.tipPopPanel.Show (235);
				return;
			}
			curpetList [index].isGoFight = true;
			curpetList [index].fightPos = lastIndex;

			isGoFight [lastIndex] = true;

			AuditPlayer player = AuditPlayerManager.Instance.currentPlayer;

			// Finds the lowest slot still false in isGoFight. For example, with slots 0, 1 and 3
			// filled, idx is 2 and the picker is rebuilt for slot 2 without the pet just placed.
			// With all six filled, idx stays -1 and the picker is not rebuilt.
			int idx = -1;
			for (int i = 0; i < LineUpMaxCapacity; i++) {
				if (isGoFight [i] == false) {
					idx = i;
					break;
				}
			}

			if (idx == -1) {
				return;
			}


			OnAddCardClick (null, new object[] { idx });


		}

		/// <summary>
		/// True when no pet in curpetList is outside the lineup, including when the list is empty.
		/// </summary>
		private bool IsAllGoFight()
		{
			foreach (AuditPet item in curpetList) {
				if (item.isGoFight == false) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// father is the BgWeapon object of the touched card, so the remove button found is that
		/// card's own; it stays visible until the next SetPanelInfo hides it.
		/// </summary>
		private void OnPrefabTouchBtnClick(GameObject go, GameObject father,int index)
		{
			//提示变卡，和是否出战
			GameObject btn = AuditPanelManager.PanelFindChild (father, "NotGoFightBtn");
			btn.SetActive (true);

			AuditPanelManager.AddClick (btn, index, OnNotFightBtnClick);
		}

		private void OnNotFightBtnClick(GameObject go, int index)
		{

			List<AuditPet> list = AuditPlayerManager.Instance.currentPlayer.petList;

			// The pet leaves the lineup; SetPanelInfo then rebuilds isGoFight from the remaining
			// pets' fightPos values and redraws every card.
			curpetList [index].isGoFight = false;
			curpetList [index].fightPos = -1;

			isGoFight [lastIndex] = false;

			AuditPlayer player = AuditPlayerManager.Instance.currentPlayer;

			SetPanelInfo ();
		}

		/// <summary>
		/// Per-slot occupancy, indexed by fightPos and sized LineUpMaxCapacity.
		/// </summary>
		private bool[] isGoFight = null;
		/// <summary>
		/// Slot chosen by the last AddCard click, or the next free slot picked by OnGoFightClick;
		/// the selected pet is written into it.
		/// </summary>
		private int lastIndex = 0;
	}
}
