/*
 * Lazily created singleton that applies gains and costs of currency, cards and equipment to an
 * AuditPlayer, refreshes the matching main-panel display and saves the player through
 * AuditPlayerManager. AddResource performs no balance checks. SubResource refuses a gold or
 * diamond cost that would leave a negative balance: it shows the tip popup and returns false.
 * Otherwise it raises OnResourcesChanged and saves the player.
 */
using UnityEngine;
using UnityEngine.Events;  // 引入引擎事件命名空间


namespace AuditGame
{
    public class ResourceTool
    {
        private static ResourceTool _instance;

        public static ResourceTool Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourceTool();
                }
                return _instance;
            }
        }

        // 定义一个资源改变的事件{资源类型， 资源ID， 资源变化量}
        public static event UnityAction<ResourceTypeEnum, ResourceIDEnum, int> OnResourcesChanged;

        /// <summary>
        /// 添加资源，不会抛出事件
        /// </summary>
        public void AddResource(AuditPlayer player, ResourceTypeEnum typ, int id, int count, int level = 1, bool isFirstRole = false)
        {
            switch (typ)
            {
                case ResourceTypeEnum.Currency:
                    // The id is read as a ResourceIDEnum. An id that matches none of these cases
                    // changes nothing, but the player is still saved.
                    switch ((ResourceIDEnum)id)
                    {
                        case ResourceIDEnum.Gold:
                            player.gold += count;
                            AuditPanelManager.Instance.mainPanel.RefreshGold();
                            break;
                        case ResourceIDEnum.Diamond:
                            player.diamonds += count;
                            AuditPanelManager.Instance.mainPanel.RefreshDiamond();
                            break;
                        case ResourceIDEnum.Exp:
                            // AddExp reports whether the gain caused a level-up, and the level-up
                            // display runs before the experience refresh.
                            bool ifLevelUP = player.AddExp(count);
                            if (ifLevelUP)
                            {
                                AuditPanelManager.Instance.mainPanel.PlayerLevelUP();
                            }
                            AuditPanelManager.Instance.mainPanel.RefreshExp();
                            break;
                    }
                    break;

                case ResourceTypeEnum.Card:
                    // Each unit of count adds a separate AuditPet with the same card id and level,
                    // so a count of 3 adds three pets and a count of 0 or less adds none.
                    for (int i = 0; i < count; i++)
                    {
                        AuditPet pet = new AuditPet();
                        pet.cardid = id;
                        pet.level = level;
                        pet.isGoFight = isFirstRole;
                        player.petList.Add(pet);
                    }

                    break;

                case ResourceTypeEnum.Equip:
                    //需要判断背包是否有装备信息
                    if (player.EquipList.Count == 0)
                    {
                        AuditEquip mEquip = new AuditEquip();
                        mEquip.zbId = id;
                        mEquip.zbCount += count;
                        mEquip.zbLV = 1;
                        mEquip.gofightCount = 0;
                        player.EquipList.Add(mEquip);
                    }
                    else
                    {
                        // On a matching id the count grows and a level of 0 is raised to 1.
                        // Otherwise a new level-1 entry is appended once the last index is
                        // checked. Example: ids [4,7] with id 9 misses at i=0, misses at i=1,
                        // which is the last index, and so adds an entry for 9.
                        for (int i = 0; i < player.EquipList.Count; i++)
                        {
                            if (player.EquipList[i].zbId == id)
                            {
                                player.EquipList[i].zbCount += count;
                                player.EquipList[i].zbLV = player.EquipList[i].zbLV == 0 ? 1 : player.EquipList[i].zbLV;
                                break;
                            }
                            else
                            {
                                //循环完成也没有，那么就是没有这个装备
                                if (i == player.EquipList.Count - 1)
                                {
                                    AuditEquip zb = new AuditEquip();
                                    zb.zbId = id;
                                    zb.zbCount += count;
                                    zb.zbLV = 1;
                                    zb.gofightCount = 0;
                                    player.EquipList.Add(zb);
                                    break;
                                }
                            }
                        }
                    }

                    AuditPlayerManager.Instance.SavePlayer();

                    break;
                default: break;
            }
            AuditPlayerManager.Instance.SavePlayer();
        }

        /// <summary>
        /// 消耗资源
        /// </summary>
        public bool SubResource(AuditPlayer player, ResourceTypeEnum typ, int id, int count)
        {
            switch (typ)
            {
                case ResourceTypeEnum.Currency:
                    switch ((ResourceIDEnum)id)
                    {
                        case ResourceIDEnum.Gold:
                            // The check uses the balance after subtraction, so spending the whole
                            // balance is allowed: 50 gold with a cost of 50 leaves 0.
                            if ((player.gold - count) < 0)
                            {
                                AuditPanelManager.Instance.tipPopPanel.Show();
                                return false;
                            }
                            player.gold -= count;

                            AuditPanelManager.Instance.mainPanel.RefreshGold();

                            break;
                        case ResourceIDEnum.Diamond:
                            if ((player.diamonds - count) < 0)
                            {
                                AuditPanelManager.Instance.tipPopPanel.Show();
                                return false;
                            }
                            player.diamonds -= count;

                            AuditPanelManager.Instance.mainPanel.RefreshDiamond();

                            break;
                        case ResourceIDEnum.Exp:
                            // Experience is reduced without a floor check and without a display
                            // refresh.
                            player.exp -= count;
                            break;
                    }
                    break;
                default:
                    break;
            }
            // The event is raised with the positive amount spent. It also fires for types not
            // handled above, while the shortage paths return before reaching it.
            if (OnResourcesChanged != null)
            {
                OnResourcesChanged(typ, (ResourceIDEnum)id, count);
            }
            AuditPlayerManager.Instance.SavePlayer();
            return true;
        }
    }
}
