/*
 * Editor helpers, run from the component's context menu, that either repoint NGUI sprites using
 * one atlas (or labels using one font) to a replacement, or count how many sprites and labels in
 * the loaded scene use each atlas or font by name. Each action searches with FindObjectsOfType and
 * reports its results only through Debug.Log.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AtlasClass
{
	public UIAtlas from;
	public UIAtlas to;
}

[System.Serializable]
public class FontClass
{
	public UIFont from;
	public UIFont to;
}

public class ChangeUIAtlas : MonoBehaviour {

	public AtlasClass atlasClass;
	public FontClass fontClass;
	/// <summary>
	/// Name-to-count tallies; the check actions rebuild them on every run so counts never carry
	/// over between runs.
	/// </summary>
	Dictionary<string, int> atlasMaps = new Dictionary<string, int>();
	Dictionary<string, int> fontMaps = new Dictionary<string, int>();


	[ContextMenu ("Change Atlas")]
	void changeAtlas ()
	{
		UISprite[] sprites = (UISprite[])FindObjectsOfType(typeof(UISprite));
		
		int _atlasNotInUsed = 0;
		int _atlasInUsed = 0;
		Debug.Log ("Total Sprite:"+sprites.Length);
		for (int i = 0; i < sprites.Length; i ++)
		{
			// Only an exact reference match to from is swapped; every other sprite is counted as
			// not using the target atlas.
			if (sprites[i].atlas == atlasClass.from)
			{
				sprites[i].atlas = atlasClass.to;
				_atlasInUsed ++;
			}
			
			else
			{
				_atlasNotInUsed ++;
			}
		}
		
		Debug.Log("Using Target Atlas:"+_atlasInUsed);
		Debug.Log("Not using Target Atlas:"+_atlasNotInUsed);
	}

	[ContextMenu ("Change Font")]
	void changeFonts () {

		UILabel[] fonts = (UILabel[])FindObjectsOfType(typeof(UILabel));

		int _fontNotInUsed = 0;
		int _fontInUsed = 0;
		Debug.Log ("Total Font:"+fonts.Length);
		for (int i = 0; i < fonts.Length; i ++)
		{			
			// Same swap as changeAtlas, applied to each label's font.
			if (fonts[i].font == fontClass.from)
			{
				fonts[i].font = fontClass.to;
				_fontInUsed ++;
			}
			
			else
			{
				_fontNotInUsed ++;											
			}
		}
		
		Debug.Log("Using Target Font:"+_fontInUsed);
		Debug.Log("Not using Target Font:"+_fontNotInUsed);
	}

	[ContextMenu ("Checking using Atlas in Scene")]
	void checkAtlas ()
	{
		atlasMaps = new Dictionary<string, int>();
		
		UISprite[] sprites = (UISprite[])FindObjectsOfType(typeof(UISprite));

		for (int i = 0; i < sprites.Length; i ++)
		{
			// A sprite with no atlas assigned is left out of the count.
			if (sprites[i].atlas == null)
				continue;
			if (!atlasMaps.ContainsKey(sprites[i].atlas.name))
			{
				atlasMaps.Add(sprites[i].atlas.name, 0);
			}
			
			// Atlases are keyed by name, so two different atlases sharing a name are summed into
			// one count.
			atlasMaps[sprites[i].atlas.name]+=1;
		}

		foreach(KeyValuePair<string, int> entry in atlasMaps)
		{
			Debug.Log(entry.Key+" Total:"+entry.Value);			
		}

	}
	
	[ContextMenu ("Checking using Font in Scene")]
	void checkFont ()
	{
		fontMaps = new Dictionary<string, int>(); 
		UILabel[] labels = (UILabel[])FindObjectsOfType(typeof(UILabel));
		
		for (int i = 0; i < labels.Length; i ++)
		{			
			// Same as checkAtlas: a label with no font assigned is left out of the count.
			if (labels[i].font == null)
				continue;
			if (!fontMaps.ContainsKey(labels[i].font.name))
			{
				fontMaps.Add(labels[i].font.name, 0);
			}
			
			fontMaps[labels[i].font.name]+=1;
		}
		
		foreach(KeyValuePair<string, int> entry in fontMaps)
		{
			Debug.Log(entry.Key+" Total:"+entry.Value);			
		}
	}
	
}
