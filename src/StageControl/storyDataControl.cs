using System;
using System.Collections.Generic;

namespace StageControl
{
    /// <summary>
    /// When a story section shows: Normal and RealTimeEventEnd run over the game in the top banner,
    /// the Pause types stop the game and step through the bottom dialogue. Normal and
    /// PauseAtEventStart show when their section starts, the EventEnd types when it ends.
    /// </summary>
    public enum showStoryType
    {
        Normal,
        RealTimeEventEnd,
        PauseAtEventStart,
        PauseAtEventEnd
    }

    /// <summary>
    /// Which label the top banner uses; anything but TextmeshPro uses the NGUI label.
    /// </summary>
    public enum fontType
    {
        TextmeshPro
    }

    public enum ImagePosition
    {
        posLeft,
        posRight
    }

    /// <summary>
    /// One line of a story section: a localization term shown for showingTime seconds, with an
    /// optional character image (under Resources/CharacterImage) on one side.
    /// </summary>
    [Serializable]
    public class storyDetail
    {
        public string termID = string.Empty;
        public float showingTime;
        public string imgName = string.Empty;
        public ImagePosition imagePos;
        public bool flipImg;
    }

    /// <summary>
    /// A story shown when the stage section named triggerName starts or ends, or, with
    /// targetHPCheck, once the targets fall below showTargetBelowHP.
    /// </summary>
    [Serializable]
    public class storyDataSection
    {
        public showStoryType type;
        public string triggerName = string.Empty;
        public bool targetHPCheck;
        public float showTargetBelowHP;
        public bool hasShow;
        public float showDelay;
        public fontType fontLib;
        public List<storyDetail> storyDetails = new List<storyDetail>();
    }

    /// <summary>
    /// A stage's story file (StoryData/), also used for the loading tips.
    /// </summary>
    [Serializable]
    public class storyDataControl : FileHandler.dataFileHandler
    {
        public List<storyDataSection> sections = new List<storyDataSection>();

        /// <summary>
        /// Clears the shown flags, so every story shows again when the stage starts.
        /// </summary>
        public void initData()
        {
            foreach (var s in this.sections)
            {
                s.hasShow = false;
            }
        }
    }
}
