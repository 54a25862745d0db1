namespace StageControl
{
    /// <summary>
    /// A drop. The names past random are the item prefab names: itemRoller builds them from
    /// "heal_"/"sp_" and a size letter and parses them back.
    /// </summary>
    public enum DropItem
    {
        none,
        random,
        heal_s,
        heal_m,
        heal_l,
        sp_s,
        sp_m,
        sp_l
    }

    public enum SectionType
    {
        Trigger,
        Wave,
        Fight,
        BossFight,
        Target,
        Escape,
        Clear,
        NextScene
    }

    public enum Faction
    {
        enemy,
        boss,
        allies
    }

    public enum ResourceType
    {
        Prefeb
    }

    /// <summary>
    /// Game events passed on to the achievements.
    /// </summary>
    public enum GameState
    {
        GameActive,
        EnemiesKilled,
        RefreshMaxCombo,
        StageClear
    }

    public enum StageEndType
    {
        fail,
        clear
    }

    public enum ScreenEdge
    {
        Left,
        Right
    }

    public enum FadeAudio
    {
        In,
        Out
    }
}
