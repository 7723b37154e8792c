// Stand-in for NGUI (not NGUI): labels, sprites, panels, the scroll bar, the two tweens the scripts
// enable and NGUITools.AddChild. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

// Runs from 0 to 1 over one second while enabled; ResetToBeginning rewinds it.
public class UITweener : MonoBehaviour
{
	public float tweenFactor;

	void Update()
	{
		tweenFactor = Mathf.Clamp(tweenFactor + Time.deltaTime, 0f, 1f);
	}

	public void ResetToBeginning()
	{
		tweenFactor = 0f;
	}
}

public class TweenScale : UITweener
{
}

public class TweenPosition : UITweener
{
}

public static class NGUITools
{
	// Puts a copy of the prefab under parent, at the parent's origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = (GameObject)Object.Instantiate(prefab, parent.transform.position, Quaternion.identity);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
		return child;
	}
}
