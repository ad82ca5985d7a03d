// Stand-in for 2D Toolkit's sprite animator and clips: clips come from one library the host sets
// (name, fps, frame count, looping or once); the animator counts frames in scaled time and tells
// AnimationCompleted when a once clip ends. No sprite is changed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public float fps = 10f;
	public int frameCount = 8;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationClip()
	{
	}

	public tk2dSpriteAnimationClip(string name, float fps, int frameCount, WrapMode wrapMode)
	{
		this.name = name;
		this.fps = fps;
		this.frameCount = frameCount;
		this.wrapMode = wrapMode;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	// The clip library, by name; a name not in it gets a looping clip of 8 frames at 10 fps.
	static readonly Dictionary<string, tk2dSpriteAnimationClip> library = new Dictionary<string, tk2dSpriteAnimationClip>();
	static readonly Dictionary<string, tk2dSpriteAnimationClip> madeUp = new Dictionary<string, tk2dSpriteAnimationClip>();

	// Host: replaces the library with these clips.
	public static void SetLibrary(params tk2dSpriteAnimationClip[] clips)
	{
		library.Clear();
		AddToLibrary(clips);
	}

	// Host: adds these clips to the library (a clip of the same name is replaced).
	public static void AddToLibrary(params tk2dSpriteAnimationClip[] clips)
	{
		foreach (tk2dSpriteAnimationClip clip in clips) {
			library[clip.name] = clip;
			madeUp.Remove(clip.name);
		}
	}

	// The clip of that name: from the library, else a looping one made up (the same object each time).
	public static tk2dSpriteAnimationClip GetClip(string name)
	{
		if (name == null)
			return null;
		tk2dSpriteAnimationClip clip;
		if (library.TryGetValue(name, out clip) || madeUp.TryGetValue(name, out clip))
			return clip;
		clip = new tk2dSpriteAnimationClip(name, 10f, 8, tk2dSpriteAnimationClip.WrapMode.Loop);
		madeUp[name] = clip;
		return clip;
	}

	internal static void Reset()
	{
		library.Clear();
		madeUp.Clear();
	}

	// Name of the clip Play() starts when nothing has played yet (the scene builder may set it).
	public string defaultClipName;

	tk2dSpriteAnimationClip currentClip;
	bool playing;
	bool paused;
	float frame;
	float clipFps;

	// Told once when a once clip reaches its end (not copied to clones).
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted { get; set; }

	public tk2dSpriteAnimationClip DefaultClip
	{
		get { return GetClip(defaultClipName); }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	public bool Playing
	{
		get { return playing && !paused; }
	}

	public bool Paused
	{
		get { return playing && paused; }
	}

	public bool IsPlaying(string name)
	{
		return Playing && currentClip.name == name;
	}

	public int CurrentFrame
	{
		get { return (int)frame; }
	}

	public float ClipFps
	{
		get { return clipFps; }
		set { clipFps = value; }
	}

	// Plays the current clip, else the default clip.
	public void Play()
	{
		Play(currentClip ?? DefaultClip);
	}

	public void Play(string name)
	{
		Play(GetClip(name));
	}

	// Starts the clip from its first frame; the clip already playing goes on (and resumes if paused).
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
			return;
		if (clip == currentClip && playing) {
			paused = false;
			return;
		}
		PlayFrom(clip, 0);
	}

	public void PlayFromFrame(string name, int frame)
	{
		tk2dSpriteAnimationClip clip = GetClip(name);
		if (clip != null)
			PlayFrom(clip, frame);
	}

	void PlayFrom(tk2dSpriteAnimationClip clip, int startFrame)
	{
		currentClip = clip;
		clipFps = clip.fps;
		playing = true;
		paused = false;
		SetFrame(startFrame);
	}

	public void Stop()
	{
		playing = false;
		paused = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	public void SetFrame(int frame)
	{
		int last = currentClip == null ? 0 : Math.Max(currentClip.frameCount - 1, 0);
		this.frame = Math.Min(Math.Max(frame, 0), last);
	}

	void Update()
	{
		if (!playing || paused || currentClip == null)
			return;
		int count = Math.Max(currentClip.frameCount, 1);
		frame += Time.deltaTime * clipFps;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) {
			frame %= count;
			if (frame < 0)
				frame += count;
			return;
		}
		if (frame < 0)
			frame = 0;
		if (frame >= count) {
			frame = count - 1;
			playing = false;
			if (AnimationCompleted != null)
				AnimationCompleted(this, currentClip);
		}
	}
}
