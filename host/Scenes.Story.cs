// The story scenes (a picture with lines of text, played by StroySceneControl; the endings are
// story scenes too) and the credits (CreditsControl with its scroller and fade).
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("StoryScene"), Scene("EndingA"), Scene("EndingB"), Scene("EndingC")]
		static void StoryScene()
		{
			MainCamera();
			GameObject canvas = Obj("Canvas");
			StroySceneControl story = Obj("StorySceneControl").With<StroySceneControl>();
			story.imageField = Obj("storyImage", canvas).With<RawImage>().gameObject;
			story.textField = Obj("storyText", canvas).With<Text>().gameObject;
			story.ffImg = Obj("fastForward", canvas, false).With<Image>().gameObject;
			story.musicList = new[] { Resources.Load<AudioClip>("Music/story") };
		}

		[Scene("Credits")]
		static void Credits()
		{
			MainCamera();
			GameObject canvas = Obj("Canvas");
			CreditsControl credits = Obj("CreditsControl").With<CreditsControl>();
			credits.creditScroll = Obj("creditScroll", canvas).With<CreditScroller>().gameObject;
			Obj("creditText", credits.creditScroll).With<Text>().text = "Credits";
			credits.fadeInOutTexture = Obj("fadeTexture", canvas).With<Image>(i => i.color = Color.black).gameObject;
			credits.audioSource = Obj("creditsMusic").With<AudioSource>(a => a.clip = Resources.Load<AudioClip>("Music/credits")).gameObject;
		}
	}

	public static partial class Prefabs
	{
		/// <summary>The story scenes' localization source; no translations ship, so it holds nothing.</summary>
		[Prefab("StoryData/StoryScene")]
		static GameObject StorySceneTerms() { return new GameObject("StoryScene"); }
	}
}
