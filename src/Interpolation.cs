/*
 * Shared movement, interpolation, random and time-format helpers. The Linear forms move by a fixed
 * amount, the others close a share of the remaining gap and land exactly on the target once within
 * epsilon. Forms without NoTimeScale take a speed per real second (Time.deltaTime / Time.timeScale);
 * the NoTimeScale forms take the step as given.
 */
using System;
using UnityEngine;

public static class Interpolation
{
	static float RealDeltaTime
	{
		get { return Time.deltaTime / Time.timeScale; }
	}

	public static float LinearMoveTowards(float current, float target, float speed)
	{
		return LinearMoveTowardsNoTimeScale(current, target, speed * RealDeltaTime);
	}

	public static Vector3 LinearMoveTowards(Vector3 current, Vector3 target, float speed)
	{
		Vector3 gap = target - current;
		float step = speed * RealDeltaTime;
		if (gap.magnitude <= step)
			return target;
		return current + gap.normalized * step;
	}

	public static float LinearMoveTowardsNoTimeScale(float current, float target, float step)
	{
		if (Math.Abs(target - current) <= step)
			return target;
		return current + Math.Sign(target - current) * step;
	}

	public static float MoveTowards(float current, float target, float speed, float epsilon)
	{
		return MoveTowardsNoTimeScale(current, target, speed * RealDeltaTime, epsilon);
	}

	public static float MoveTowardsNoTimeScale(float current, float target, float share, float epsilon)
	{
		float next = current + (target - current) * Math.Min(share, 1f);
		return Math.Abs(target - next) <= epsilon ? target : next;
	}

	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float speed, float epsilon)
	{
		Vector3 next = current + (target - current) * Math.Min(speed * RealDeltaTime, 1f);
		return (target - next).magnitude <= epsilon ? target : next;
	}

	public static Color MoveTowards(Color current, Color target, float speed, float epsilon)
	{
		Color next = current + (target - current) * Math.Min(speed * RealDeltaTime, 1f);
		Color gap = target - next;
		return Math.Max(Math.Max(Math.Abs(gap.r), Math.Abs(gap.g)), Math.Max(Math.Abs(gap.b), Math.Abs(gap.a))) <= epsilon ? target : next;
	}

	public static float LinearInterpolate(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static Vector3 LinearInterpolate(Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}

	public static float RandomFloatInRange(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	// The upper end is excluded, so RandomIntInRage(0, list.Count) is always an index.
	public static int RandomIntInRage(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	public static float MillisecondsToSeconds(float milliseconds)
	{
		return milliseconds / 1000f;
	}

	// "hours:minutes:seconds.milliseconds", for example 83456 gives "00:01:23.456".
	public static string MillisecondsToFormattedString(float milliseconds)
	{
		TimeSpan span = TimeSpan.FromMilliseconds(milliseconds);
		return string.Format("{0:00}:{1:00}:{2:00}.{3:000}", (int)span.TotalHours, span.Minutes, span.Seconds, span.Milliseconds);
	}

	public static float RoundToNearest(float value, float step)
	{
		return (float)Math.Round(value / step) * step;
	}

	// A small xorshift generator with its own seed, so a sequence repeats for the same seed.
	public class FastRandom
	{
		uint m_state;

		public FastRandom(int seed)
		{
			m_state = (uint)seed * 2654435761u + 1u;
		}

		// In [0, 1).
		public double NextDouble()
		{
			m_state ^= m_state << 13;
			m_state ^= m_state >> 17;
			m_state ^= m_state << 5;
			return (m_state >> 8) / 16777216.0;
		}
	}
}
