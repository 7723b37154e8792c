/*
 * Plays and stops sounds by name, giving each name its own AudioSource on one shared object kept
 * across scene loads. Every public method picks a name and whether it loops, then goes through
 * Source, which creates the object and the sources on first use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCore
{
	/// <summary>
	/// One AudioSource a sound, all on one object kept across scene loads. Background tracks and the win tune loop.
	/// </summary>
	public static class SoundManager
	{
		private static GameObject soundObject;
		private static Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

		internal static AudioSource Source(string sound)
		{
			// Unity's null check is also true once the object is destroyed. The dictionary is then
			// cleared, because its sources belonged to the old object.
			if(soundObject == null)
			{
				soundObject = new GameObject("SoundManager");
				Object.DontDestroyOnLoad(soundObject);
				sources.Clear();
			}
			if(!sources.ContainsKey(sound))
			{
				sources[sound] = soundObject.AddComponent<AudioSource>();
			}
			return sources[sound];
		}

		static void Play(string sound, bool loop)
		{
			AudioSource source = Source(sound);
			// Loop is set on every play, so the last call decides whether a name loops.
			source.loop = loop;
			source.Play();
		}

		static void Stop(string sound)
		{
			// Stopping a name that never played creates its source and then stops it.
			Source(sound).Stop();
		}

		public static void PlayShowPopup()
		{
			Play("ShowPopup", false);
		}

		public static void PlayClickButton()
		{
			Play("ClickButton", false);
		}

		public static void PlayHomeBG()
		{
			Play("HomeBG", true);
		}

		public static void StopHomeBG()
		{
			Stop("HomeBG");
		}

		public static void StopMainBG()
		{
			Stop("MainBG");
		}

		public static void StopMain2BG()
		{
			Stop("Main2BG");
		}

		public static void StopMainChickenBG()
		{
			Stop("MainChickenBG");
		}

		public static void PlayGameWin()
		{
			Play("GameWin", true);
		}

		public static void StopGameWin()
		{
			Stop("GameWin");
		}

		public static void SoundEnemyShow()
		{
			Play("EnemyShow", false);
		}

		public static void SoundItemShow()
		{
			Play("ItemShow", false);
		}

		public static void SoundGameLose()
		{
			Play("GameLose", false);
		}

		public static void SoundScore()
		{
			Play("Score", false);
		}

		public static void SoundHightScore()
		{
			Play("HightScore", false);
		}
	}
}
