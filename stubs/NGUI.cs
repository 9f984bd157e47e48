// Stand-in for the NGUI widgets (not NGUI itself): only the members that the scripts in src/ set.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UISlicedSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
	public string text;
}
