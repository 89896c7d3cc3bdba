/*
 * Lets the player choose how many extra units to buy, shows their running price, and then hands
 * the final count and cost to a callback. ShowWithParams sets the starting count, the per-unit
 * price table and the callback. The plus and minus buttons step through that table with
 * priceIndex, so the nth unit added costs price[n-1], and the last price repeats once the table
 * runs out. Confirm hides the panel and reports the count and total, while cancel and close only
 * hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;
using UnityEngine.Events;

namespace AuditGame
{
    public class BuyCountPopPanel : BasePanel<BuyCountPopPanel>
    {
        public UnityAction<int, int> OnConfirmCallback { get; private set; }

        private GameObject systemTitleText;
        private GameObject curNumText;
        private GameObject totalCostCountText;

        private GameObject confirmBtn;
        private GameObject cancelBtn;
        private GameObject closeBtn;

        private GameObject subTenBtn;
        private GameObject subOneBtn;
        private GameObject addOneBtn;
        private GameObject addTenBtn;

        private int curNumber;
        private int totalCost;

        /// <summary>
        /// The price of the next unit is pricesArray[priceIndex], capped at the last entry;
        /// priceIndex counts the units added since ShowWithParams.
        /// </summary>
        private int[] pricesArray;
        private int priceIndex;

        private void Awake()
        {
            systemTitleText = PanelFindChild(gameObject, "AtlasText/systemName");
            curNumText = PanelFindChild(gameObject, "AtlasText/CurNumText");
            totalCostCountText = PanelFindChild(gameObject, "AtlasText/total/count");

            confirmBtn = PanelFindChild(gameObject, "AtlasCommon/ConfirmBtn");
            cancelBtn = PanelFindChild(gameObject, "AtlasCommon/QueXiaoBtn");
            closeBtn = PanelFindChild(gameObject, "AtlasCommon/ClossBtn");

            subTenBtn = PanelFindChild(gameObject, "AtlasCommon/JianShiBtn");
            subOneBtn = PanelFindChild(gameObject, "AtlasCommon/JianOnBtn");
            addOneBtn = PanelFindChild(gameObject, "AtlasCommon/JiaOneBtn");
            addTenBtn = PanelFindChild(gameObject, "AtlasCommon/JiaTenBtn");


            AddClick(confirmBtn, OnConfirmClick);
            AddClick(cancelBtn, OnCancelClick);
            AddClick(subTenBtn, OnSubTenClick);
            AddClick(subOneBtn, OnSubOneClick);
            AddClick(addOneBtn, OnAddOneClick);
            AddClick(addTenBtn, OnAddTenClick);
            AddClick(closeBtn, OnCloseClick);


        }

        private void OnCloseClick(GameObject arg1, object[] arg2)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Makes ten single steps, each repeating the price lookup and the panel refresh.
        /// </summary>
        private void OnAddTenClick(GameObject arg1, object[] arg2)
        {
            for (int i = 0; i < 10; i++)
            {
                OnAddOneClick(null, null);
            }

        }

        private void OnAddOneClick(GameObject arg1, object[] arg2)
        {
            // With prices {10, 20, 30}, four adds cost 10 + 20 + 30 + 30 = 90 and leave priceIndex
            // at 4.
            if (this.priceIndex > (this.pricesArray.Length - 1))
            {
                this.totalCost += this.pricesArray[this.pricesArray.Length - 1];
            }
            else
            {
                this.totalCost += this.pricesArray[this.priceIndex];
            }
            this.curNumber += 1;
            this.priceIndex += 1;
            this.UpdatePanel();
        }

        private void OnSubOneClick(GameObject arg1, object[] arg2)
        {
            // Removing stops once every unit added in this session is gone, even if curNumber is
            // still above 0 because of remainCount. For example, remainCount 2, one add and then
            // two subtracts ends at 2 with a cost of 0.
            if (this.curNumber <= 0 || this.priceIndex <= 0)
            {
                return;
            }
            this.curNumber -= 1;
            this.priceIndex -= 1;

            // The index is stepped back first so the price removed is the one the matching add
            // charged; from priceIndex 4 in the example above it drops to 3 and subtracts 30,
            // leaving 60.
            if (this.priceIndex > (this.pricesArray.Length - 1))
            {
                this.totalCost -= this.pricesArray[this.pricesArray.Length - 1];
            }
            else
            {
                this.totalCost -= this.pricesArray[this.priceIndex];
            }


            if (this.priceIndex < 0)
            {
                 this.priceIndex = 0;
            }
            this.UpdatePanel();
        }

        private void OnSubTenClick(GameObject arg1, object[] arg2)
        {
            for (int i = 0; i < 10; i++)
            {
                OnSubOneClick(null, null);
            }

        }

        private void OnCancelClick(GameObject arg1, object[] arg2)
        {
            gameObject.SetActive(false);
        }

        private void OnConfirmClick(GameObject arg1, object[] arg2)
        {
            // The panel is hidden before the callback runs, and the callback gets the shown count,
            // which includes remainCount, together with the cost of only the added units.
            gameObject.SetActive(false);
            if (OnConfirmCallback != null)
            {
                OnConfirmCallback(curNumber, totalCost);
            }
        }

        /// <summary>
        /// remainCount sets the starting quantity shown, but totalCost and priceIndex start at 0,
        /// so only units added here are priced. price must have at least one entry.
        /// </summary>
        public void ShowWithParams( string title, int remainCount, int[] price, UnityAction<int, int> onConfirm)
        {
            // The fields are reset on every call, so a reopened panel does not keep the previous
            // count, cost or price position.
            AuditPanelManager.Instance.ShowPop(PanelEnum.BuyCountPopPanel);
            curNumber = 0;
            totalCost = 0;
            OnConfirmCallback = onConfirm;
            curNumber = remainCount;
            pricesArray = price;
            priceIndex = 0;
            SetText(systemTitleText, title);
            UpdatePanel();
        }

        public void UpdatePanel()
        {
            SetText(curNumText, curNumber.ToString());
            SetText(totalCostCountText, totalCost.ToString());
        }
    }
}
