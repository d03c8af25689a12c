// Stand-in for the Unity engine: legacy Animation with named states that advance in time (no poses are computed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	// A clip is a name and a length here; the host gives the lengths.
	public class AnimationClip : Object
	{
		/// <summary>
		/// Unity works out a clip's length from its keys, and scripts can only read it. Here it is
		/// a plain field that defaults to 1 s.
		/// </summary>
		public float length = 1f;

		public AnimationClip() { }

		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		internal string name;
		internal AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;

		internal float targetWeight, fadeRate;
		internal bool stopWhenFaded, queued;

		internal float length { get { return clip != null && clip.length > 0f ? clip.length : 1f; } }

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		internal void Stop()
		{
			enabled = false;
			time = 0f;
			weight = targetWeight = 0f;
			stopWhenFaded = false;
		}

		internal void FadeTo(float target, float fadeLength, bool stop)
		{
			targetWeight = target;
			stopWhenFaded = stop;
			fadeRate = fadeLength > 0f ? 1f / fadeLength : float.MaxValue;
			if (fadeLength <= 0f)
				weight = target;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;

		List<AnimationState> states = new List<AnimationState>();
		List<AnimationState> queue = new List<AnimationState>();

		// A state is made for any name asked for; without a clip of that name it is blank and 1 s long.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name)
						return s;
				// Unity gives null for a name that has no clip. Here such a name gets a new blank
				// state.
				AnimationState state = new AnimationState();
				state.name = name;
				state.clip = clip != null && clip.name == name ? clip : null;
				states.Add(state);
				return state;
			}
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			this[newName].clip = newClip;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.enabled)
						return true;
				return queue.Count > 0;
			}
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states)
				if (o != s && o.layer == s.layer)
					o.Stop();
			s.enabled = true;
			s.FadeTo(1f, 0f, false);
			// This always returns true. Unity's Play returns false when there is no animation of
			// that name.
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }

		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states)
				if (o != s && o.layer == s.layer && o.enabled)
					o.FadeTo(0f, fadeLength, true);
			s.enabled = true;
			s.FadeTo(1f, fadeLength, false);
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = this[animation];
			s.enabled = true;
			s.FadeTo(targetWeight, fadeLength, false);
		}

		// Plays a copy of the state once every other state of its layer has finished.
		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			AnimationState q = this[animation].Copy();
			q.Stop();
			q.queued = true;
			q.fadeRate = fadeLength;
			queue.Add(q);
			return q;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
				s.Stop();
			queue.Clear();
			states.RemoveAll(s => s.queued);
		}

		public void Stop(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name)
					s.Stop();
		}

		public IEnumerator GetEnumerator()
		{
			return states.FindAll(s => !s.queued).GetEnumerator();
		}

		protected internal override void OnEngineFrame(float deltaTime)
		{
			if (!enabled)
				return;
			for (int i = 0; i < queue.Count; i++)
			{
				AnimationState q = queue[i];
				bool busy = states.Exists(s => s.enabled && s.layer == q.layer);
				if (busy)
					continue;
				queue.RemoveAt(i--);
				float fade = q.fadeRate;
				states.Add(q);
				q.enabled = true;
				q.FadeTo(1f, fade, false);
			}
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
					continue;
				if (s.weight != s.targetWeight)
				{
					float step = s.fadeRate * deltaTime;
					s.weight = s.weight < s.targetWeight ? Mathf.Min(s.targetWeight, s.weight + step) : Mathf.Max(s.targetWeight, s.weight - step);
				}
				if (s.stopWhenFaded && s.weight <= 0f)
				{
					s.Stop();
					continue;
				}
				s.time += deltaTime * s.speed;
				float len = s.length;
				switch (s.wrapMode)
				{
					case WrapMode.Loop:
						s.time = Mathf.Repeat(s.time, len);
						break;
					case WrapMode.ClampForever:
						s.time = Mathf.Clamp(s.time, 0f, len);
						break;
					// Default and Once both stop at the end here. Unity takes Default from the
					// clip's own wrap mode.
					default:
						if (s.time >= len || s.time < 0f)
							s.Stop();
						break;
				}
			}
			states.RemoveAll(s => s.queued && !s.enabled);
		}

		protected internal override void AfterClone()
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in states)
				copies.Add(s.Copy());
			states = copies;
			queue = queue.ConvertAll(q => q.Copy());
		}
	}
}
