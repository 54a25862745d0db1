namespace CharController
{
    /// <summary>
    /// Set on every AI the stage spawns: the difficulty from the stage data, the AI level from the
    /// resource entry, and a check the stage uses to find an AI that is stuck.
    /// </summary>
    public interface SetAI
    {
        bool checkSuck();
        void setGameLevel(GameLevel gamelevel);
        void setAILevel(int level);
    }
}
