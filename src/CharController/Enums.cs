namespace CharController
{
    /// <summary>
    /// How a data file is written and read. text comes first: files read without setting a mode
    /// (stage data, level tables) are JSON text.
    /// </summary>
    public enum SaveFileMode
    {
        text,
        binary
    }

    /// <summary>
    /// How a scripted move runs: a lerp curve, a jump arc, or a push handed to physics.
    /// </summary>
    public enum easeType
    {
        linear,
        jump,
        jumpToPosition,
        velocity,
        force,
        linearByRange,
        linearByTime,
        easeIn,
        easeOut,
        smoothstep
    }

    /// <summary>
    /// What an object created by an attack does.
    /// </summary>
    public enum ObjectAttackType
    {
        throwObject,
        move,
        castAtTargetPosition,
        summon,
        randomInArea,
        damage,
        bomb,
        windMagic,
        miscMagic,
        projectile,
        simple
    }

    /// <summary>
    /// What an attack creates: a prefab, or a sprite that is flipped with its creator.
    /// </summary>
    public enum CreateObjectType
    {
        prefab,
        sprite
    }

    /// <summary>
    /// How an attack, or the object it creates, follows its target.
    /// </summary>
    public enum FollowTarget
    {
        followZ,
        fixZ,
        fullMove,
        fullForce
    }

    /// <summary>
    /// How the AI uses a special attack. dodge comes first: the players' specials (and the
    /// charges enemies start themselves) set no type, and their moves go from where they stand.
    /// </summary>
    public enum SpecialAttackType
    {
        dodge,
        standard,
        thinkCustom,
        moveUseTargetFaceDir,
        moveUseMyFaceDir,
        moveTowardsTarget,
        buffAllies,
        debuffTarget,
        moveInViewport,
        magicAtPos
    }

    public enum MoveType
    {
        TargetDirection
    }

    /// <summary>
    /// Keys recorded for command input; nil records nothing.
    /// </summary>
    public enum inputKey
    {
        nil,
        left,
        right,
        up,
        down,
        attack,
        jump,
        sp1
    }

    public enum inputState
    {
        keyDown
    }

    /// <summary>
    /// 1: range, 2: melee (enemy.attackType). Enemies that set nothing keep 0, neither of them.
    /// </summary>
    public enum baseAttackType
    {
        Distance = 1,
        Ranged = 2
    }

    /// <summary>
    /// CharacterData.Races; the code names no race.
    /// </summary>
    public enum races
    {
    }

    /// <summary>
    /// etcItem shows only its name on the pickup label; a closer SINGLE item always replaces the
    /// item a player is about to pick up.
    /// </summary>
    public enum ItemType
    {
        etcItem,
        SINGLE
    }

    /// <summary>
    /// Indexes into a character's sound clips.
    /// </summary>
    public enum SoundEnum
    {
        SWING,
        HIT2,
        BIET
    }

    public enum UnitType
    {
        enemy
    }
}
