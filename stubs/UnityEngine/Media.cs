// Stand-in for the Unity engine's animation, sound and picture types (UnityEngine). No pixels
// or audio: Animator plays named clips and calls their end events, AudioSource prints a line
// naming its clip, and the picture types only hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Host-side: a clip has a length and may name an event method called at its end.
	/// </summary>
	public class AnimationClip : Object
	{
		public float length;
		public string eventMethod;
	}

	public enum AnimatorUpdateMode
	{
		Normal,
		UnscaledTime = 2
	}

	public class Animator : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimatorUpdateMode updateMode;
		AnimationClip _current;
		float _time;

		/// <summary>
		/// The first clip plays when the object starts, unless a clip was played already.
		/// </summary>
		void Start()
		{
			if (_current == null && clips.Count > 0)
				Play(clips[0].name);
		}

		public void Play(string stateName)
		{
			Play(stateName, 0, 0);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			_current = clips.Find(o => o.name == stateName);
			_time = _current == null ? 0 : normalizedTime * _current.length;
			if (_current == null)
				Debug.LogError("Animator: no clip " + stateName + " on " + name);
		}

		internal void Step()
		{
			if (_current == null)
				return;
			_time += updateMode == AnimatorUpdateMode.UnscaledTime ? Host.FrameTime : Time.deltaTime;
			if (_time < _current.length)
				return;
			var ended = _current;
			_current = null;
			if (ended.eventMethod != null)
				Host.SendToObject(gameObject, ended.eventMethod);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		float _end = -1;

		public bool isPlaying { get { return Time.realtimeSinceStartup < _end; } }

		public void Play()
		{
			_end = Time.realtimeSinceStartup + clip.length;
			if (!AudioListener.pause)
				Console.WriteLine("Sound: " + clip.name);
		}

		public void Pause()
		{
			_end = -1;
		}
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public static class RenderSettings
	{
		public static Color ambientEquatorColor;
		public static Color fogColor;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
	}
}
