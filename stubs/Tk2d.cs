// Stand-in for 2D Toolkit (not 2D Toolkit): a button that raises ButtonDownEvent when the host presses
// it (the OnMouseDown message), a text mesh and the camera component.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandler(tk2dButton source);

	public event ButtonHandler ButtonDownEvent;

	void OnMouseDown()
	{
		if (ButtonDownEvent != null)
		{
			ButtonDownEvent(this);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

// Sits beside a Camera, which the scripts look up on it.
public class tk2dCamera : MonoBehaviour
{
}

// Only named by a using; a namespace needs a type to reach other assemblies.
namespace tk2dRuntime.TileMap
{
	internal static class Namespace
	{
	}
}
