using UnityEngine;

namespace StageControl
{
    /// <summary>
    /// The bottom story dialogue. A click on it moves the stage on to the next line.
    /// </summary>
    public class storyDialogue : MonoBehaviour
    {
        public mainStageControl stageControl;

        void OnClick()
        {
            if (stageControl != null)
            {
                stageControl.OnStoryDialogueClick();
            }
        }
    }
}
