// Stand-in for 2D Toolkit (not served by any registry here): only the members the scripts call.
// It draws nothing; the example prints what these hold instead.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}
