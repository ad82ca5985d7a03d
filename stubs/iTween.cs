// Stand-in for the iTween tween library, a small working replacement: each tween is an iTween
// component on the tweened object that steps it every frame in scaled time (linear easing), sets
// the final value at the end, sends "oncomplete" and removes itself, unless it loops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { None, Move, Scale, Value, Audio }
	enum Loop { None, Loop, PingPong }

	// Tween state is private, so a clone of a tweened object gets a blank tween that removes itself.
	Kind kind;
	Loop loop;
	float duration = 1f;
	float elapsed;
	bool done;
	string tweenName;
	string onComplete;
	GameObject onCompleteTarget;

	// Move: absolute (MoveTo, per axis) or relative (MoveBy, applied as steps so other motion adds up).
	bool relative;
	bool moveX, moveY, moveZ;
	Vector3 from, to;
	Vector3 movedSoFar;

	// Value.
	float fromValue, toValue;
	string onUpdate;

	// Audio.
	AudioSource source;
	float fromVolume, toVolume;

	// The "name" the tween was given, if any.
	public string TweenName
	{
		get { return tweenName; }
	}

	// Keys are case-insensitive ("easeType" and "easetype" are the same key).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// To "position" (a Vector3 or a Transform's position) or to "x"/"y"/"z", in world space.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args, Kind.Move);
		Vector3 start = target.transform.position;
		t.from = start;
		t.to = start;
		object position = args["position"];
		if (position is Transform)
			position = ((Transform)position).position;
		if (position is Vector3) {
			t.to = (Vector3)position;
			t.moveX = t.moveY = t.moveZ = true;
		}
		else {
			t.moveX = args["x"] != null;
			t.moveY = args["y"] != null;
			t.moveZ = args["z"] != null;
			t.to = new Vector3(ReadFloat(args["x"], start.x), ReadFloat(args["y"], start.y), ReadFloat(args["z"], start.z));
		}
	}

	// By "amount" (a Vector3) or by "x"/"y"/"z", from where the object is.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args, Kind.Move);
		t.relative = true;
		t.from = new Vector3(0, 0, 0);
		t.to = AmountOrAxes(args, 0f);
	}

	// Local scale to "scale".
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args, Kind.Scale);
		t.from = target.transform.localScale;
		object scale = args["scale"];
		if (scale is Transform)
			scale = ((Transform)scale).localScale;
		t.to = scale is Vector3 ? (Vector3)scale : t.from;
	}

	// Local scale times "amount" (a Vector3) or times the "x"/"y"/"z" factors.
	public static void ScaleBy(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args, Kind.Scale);
		t.from = target.transform.localScale;
		Vector3 factor = AmountOrAxes(args, 1f);
		t.to = new Vector3(t.from.x * factor.x, t.from.y * factor.y, t.from.z * factor.z);
	}

	// From "from" to "to", sending "onupdate" with the value to the object each step.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args, Kind.Value);
		t.fromValue = ReadFloat(args["from"], 0f);
		t.toValue = ReadFloat(args["to"], 0f);
		t.onUpdate = args["onupdate"] as string;
	}

	// The volume of "audiosource" (else the object's own AudioSource) to "volume".
	public static void AudioTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args, Kind.Audio);
		t.source = args["audiosource"] as AudioSource;
		if (t.source == null)
			t.source = target.GetComponent<AudioSource>();
		t.fromVolume = t.source != null ? t.source.volume : 0f;
		t.toVolume = ReadFloat(args["volume"], t.fromVolume);
	}

	// A new tween on the object; a move, scale or audio tween replaces a running one of its kind.
	static iTween Begin(GameObject target, Hashtable args, Kind kind)
	{
		if (kind != Kind.Value) {
			foreach (iTween other in target.GetComponentsInChildren<iTween>()) {
				if (other.gameObject == target && other.kind == kind && !other.done) {
					other.done = true;
					Destroy(other);
				}
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.duration = ReadFloat(args["time"], 1f);
		t.tweenName = args["name"] as string;
		t.onComplete = args["oncomplete"] as string;
		t.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
		string loopType = args["looptype"] as string;
		if (loopType != null && loopType.Equals("pingpong", StringComparison.OrdinalIgnoreCase))
			t.loop = Loop.PingPong;
		else if (loopType != null && loopType.Equals("loop", StringComparison.OrdinalIgnoreCase))
			t.loop = Loop.Loop;
		return t;
	}

	static Vector3 AmountOrAxes(Hashtable args, float unset)
	{
		object amount = args["amount"];
		if (amount is Vector3)
			return (Vector3)amount;
		return new Vector3(ReadFloat(args["x"], unset), ReadFloat(args["y"], unset), ReadFloat(args["z"], unset));
	}

	// A number given as int, float, double or the like.
	static float ReadFloat(object value, float otherwise)
	{
		if (value is IConvertible && !(value is string))
			return Convert.ToSingle(value);
		return otherwise;
	}

	void Update()
	{
		if (done)
			return;
		if (kind == Kind.None) {
			done = true;
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		bool finished = loop == Loop.None && (duration <= 0f || elapsed >= duration);
		float p;
		if (finished)
			p = 1f;
		else if (duration <= 0f)
			p = loop == Loop.PingPong ? 0f : 1f;
		else {
			float cycles = elapsed / duration;
			int whole = (int)Math.Floor(cycles);
			p = cycles - whole;
			if (loop == Loop.PingPong && whole % 2 == 1)
				p = 1f - p;
		}
		Apply(p);
		if (finished) {
			done = true;
			Destroy(this);
			if (onComplete != null && onCompleteTarget != null)
				onCompleteTarget.SendMessage(onComplete);
		}
	}

	// Sets the tweened value at fraction p (0 to 1) of the way.
	void Apply(float p)
	{
		switch (kind) {
		case Kind.Move:
			Vector3 at = Vector3.Lerp(from, to, p);
			if (relative) {
				transform.position = transform.position + (at - movedSoFar);
				movedSoFar = at;
			}
			else {
				Vector3 position = transform.position;
				if (moveX)
					position.x = at.x;
				if (moveY)
					position.y = at.y;
				if (moveZ)
					position.z = at.z;
				transform.position = position;
			}
			break;
		case Kind.Scale:
			transform.localScale = Vector3.Lerp(from, to, p);
			break;
		case Kind.Value:
			if (onUpdate != null)
				gameObject.SendMessage(onUpdate, Mathf.Lerp(fromValue, toValue, p));
			break;
		case Kind.Audio:
			if (source != null)
				source.volume = Mathf.Lerp(fromVolume, toVolume, p);
			break;
		}
	}
}
