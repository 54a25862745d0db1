namespace CharController
{
    /// <summary>
    /// A playable character that builds its attack tables in code; the stage and the debug scene
    /// call it to rebuild them.
    /// </summary>
    public interface initData
    {
        void initAttackData();
    }
}
