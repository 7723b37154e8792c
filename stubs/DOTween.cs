// Stand-in for DOTween (not DOTween): DOPath moves a transform from where it stands through the points,
// in straight segments, over the given seconds of scaled time, then calls OnComplete once.
using UnityEngine;

namespace DG.Tweening
{
	public enum PathType { Linear, CatmullRom }

	public enum Ease { Linear }

	public delegate void TweenCallback();

	// The tween runs as a script on the target, so it stops with it.
	public class Tweener : MonoBehaviour
	{
		private Vector3[] points;
		private float[] segments;
		private float duration, elapsed, length;
		private TweenCallback onComplete;

		public Tweener SetEase(Ease ease) { return this; }

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		internal void Begin(Vector3[] path, float seconds)
		{
			points = new Vector3[path.Length + 1];
			points[0] = transform.position;
			path.CopyTo(points, 1);
			segments = new float[points.Length];
			for (int i = 1; i < points.Length; i++)
			{
				segments[i] = Length(points[i] - points[i - 1]);
				length += segments[i];
			}
			duration = seconds;
		}

		void Update()
		{
			elapsed += Time.deltaTime;
			float t = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
			transform.position = PointAt(t);
			if (t >= 1f)
			{
				Destroy(this);
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}

		// The point at fraction t of the path's length.
		private Vector3 PointAt(float t)
		{
			float left = t * length;
			for (int i = 1; i < points.Length; i++)
			{
				if (left <= segments[i] && segments[i] > 0f)
				{
					return Vector3.Lerp(points[i - 1], points[i], left / segments[i]);
				}
				left -= segments[i];
			}
			return points[points.Length - 1];
		}

		private static float Length(Vector3 v)
		{
			return (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType)
		{
			Tweener tween = target.gameObject.AddComponent<Tweener>();
			tween.Begin(path, duration);
			return tween;
		}
	}
}
