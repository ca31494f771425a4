// Stand-in for the Unity engine's sound, animation, particles, sprites, textures and GUI
// (UnityEngine): they hold the state that the scripts set and print what starts playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
			// non-looping clip ends.
			isPlaying = true;
			Engine.Print("sound " + clip);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { Engine.Print("sound " + oneShot); }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The clip last started; clips loop, so it plays until another one starts.</summary>
		public string clip { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string animation)
		{
			if (clip != animation) Engine.Print("animation " + animation + " on " + name);
			clip = animation;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// fadeLength is ignored and the clip switches at once, unlike Unity, which blends over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
	}

	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (!isPlaying) Engine.Print("particles " + name);
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect, textureRect;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { Engine.Gui.Add("texture " + image + " at " + position); }
	}
}
