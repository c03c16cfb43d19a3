using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Caches sprites per page loaded from Resources/TexturePages. Each page's index maps a trimmed
/// sprite name to its position in the sprites array.
/// </summary>
public class SpriteLoader
{
    private class SpriteLoadInfo
    {
        public Sprite[] sprites;
        public Dictionary<string, int> index = new Dictionary<string, int>();
        
        public Sprite GetSprite(string name)
        {
            return index.ContainsKey(name) ? sprites[index[name]] : null;
        }
    }
    
    static Dictionary<string, SpriteLoadInfo> spriteInfo = new Dictionary<string, SpriteLoadInfo>();
    
    public static bool SpriteExists(string pageName, string spriteName)
    {
        // Checks only pages that are already cached. This never triggers a load.
        return spriteInfo.ContainsKey(pageName) ? spriteInfo[pageName].index.ContainsKey(spriteName) : false;
    }
    
    public static Sprite GetSprite(string pageName, string spriteName, bool dontLoad = false)
    {
        if (pageName == null || spriteName == null)
        {
            return null;
        }

        if (spriteInfo.ContainsKey(pageName))
        {
            return spriteInfo[pageName].GetSprite(spriteName);
        }

        // dontLoad still loads the page but does not cache it. It matches the full sprite name,
        // not the trimmed key the cache uses.
        if (dontLoad)
        {
            var loadedSprites = Resources.LoadAll<Sprite>("TexturePages/" + pageName);
            for (int j = 0; j < loadedSprites.Length; j++)
            {
                if (loadedSprites[j].name == spriteName)
                {
                    return loadedSprites[j];
                }
            }
		
			return null;
        }
        else
        {
		    AddNewPage(pageName);
            return spriteInfo[pageName].GetSprite(spriteName);
        }
    }
    
    public static string GetSpritePageName(string spriteName)
    {
        return string.Empty;
    }
    
    public static void Flush()
    {
        foreach (KeyValuePair<string, SpriteLoadInfo> k in spriteInfo)
        {
            foreach (Object o in k.Value.sprites)
            {
                // Unloads every cached sprite before clearing the cache, so the next GetSprite
                // reloads the page.
                Resources.UnloadAsset(o);
            }
            k.Value.index.Clear();
        }
        spriteInfo.Clear();
    }
    
    private static void AddNewPage(string pageName)
    {
        SpriteLoadInfo pageInfo = new SpriteLoadInfo();

        pageInfo.sprites = Resources.LoadAll<Sprite>("TexturePages/" + pageName);

        for (int j = 0; j < pageInfo.sprites.Length; j++)
        {
            //prevent the SingleSprites from being added to the Dictionary
            if (pageInfo.sprites[j].name == pageName)
            {
                continue;
            }
            // The key is the name up to the first ".". A name without "." makes Substring throw,
            // and two sprites with the same prefix make Add throw.
            pageInfo.index.Add(pageInfo.sprites[j].name.Substring(0, pageInfo.sprites[j].name.IndexOf(".")), j);
        }
        spriteInfo.Add(pageName, pageInfo);
    }
}
