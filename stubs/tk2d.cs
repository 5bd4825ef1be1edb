// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, buttons and UI items kept as plain state that the host shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;
	public void SetSprite(string newSpriteName) => spriteName = newSpriteName;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

// A disabled button ignores taps (the host checks it).
public class tk2dButton : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour { }
