// Stand-in for HOTween's path component (not HOTween): a path is a named object with its points.
using UnityEngine;

namespace Holoville.HOTween.Path
{
	public class HOPath : MonoBehaviour
	{
		public Vector3[] Points;
	}
}
