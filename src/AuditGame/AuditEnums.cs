namespace AuditGame
{
    /// <summary>What a reward or a price is: a currency, a pet card or an equipment item.</summary>
    public enum ResourceTypeEnum
    {
        Currency,
        Card,
        Equip
    }

    /// <summary>Currency ids: 0 gold, 1 diamonds, 2 experience.</summary>
    public enum ResourceIDEnum
    {
        Gold = 0,
        Diamond = 1,
        Exp = 2
    }

    public enum AuditDamageType
    {
        physics,
        magic
    }

    /// <summary>Which fight drives a role: the real-time one or the turn-based tower.</summary>
    public enum AuditGameFightType
    {
        RTGame,
        TBGame
    }

    /// <summary>Which recharge offers the VIP panel lists.</summary>
    public enum ShowVIPPanelType
    {
        All,
        Gold,
        Diamond
    }

    /// <summary>The backpack's tabs: pets and equipment.</summary>
    public enum BtnSelectEnum
    {
        EelfBtn,
        EequipBtn
    }

    /// <summary>The guide's steps.</summary>
    public enum StepEnum
    {
        Step1,
        Step2
    }

    /// <summary>The sprite sets of AuditSpriteManager.</summary>
    public enum TextureTag
    {
        Head,
        ZhuangBei,
        Vip,
        FightTower,
        Currency
    }
}
