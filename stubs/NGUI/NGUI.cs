// Stand-in for NGUI, the UI plugin: the widgets, atlas, font and localization components that the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
	public UIFont font;
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>The atlas's sprite of this name, or null.</summary>
	public UIAtlas.Sprite GetAtlasSprite()
	{
		return atlas.spriteList.Find(s => s.name == spriteName);
	}
}

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect inner;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}

public class Localization : MonoBehaviour
{
	public string currentLanguage;
	public TextAsset[] languages;
}
