using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds the interface sprites, registered as "&lt;dir&gt;/&lt;name&gt;" (for "/gameui/map/x.png",
/// "map/x"). They come from the loose files under StreamingAssets/gameui/ or, when it exists, from
/// the ZIP archive StreamingAssets/gameui.bin whose entries are named like "gameui/map/x.png".
/// </summary>
public class ResourceManager : SingletonMonoBehaviour<ResourceManager>
{
    /// <summary>Archive entries taken out by SetupSpriteData, keyed by folder ("/gameui/map/").</summary>
    public Dictionary<string, SpriteData[]> spriteDataDic = new Dictionary<string, SpriteData[]>();

    private readonly Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();

    public bool CheckGameUigisSpriteBinFile()
    {
        return File.Exists(Path.Combine(Application.streamingAssetsPath, "gameui.bin"));
    }

    /// <summary>
    /// Takes the archive entries under folderPath (only the one named fileName, when given) into
    /// spriteDataDic[folderPath]. Nothing is added when none matches.
    /// </summary>
    public void SetupSpriteData(string binFile, string folderPath, string fileName = "")
    {
        List<SpriteData> list = new List<SpriteData>();
        using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(Application.streamingAssetsPath, binFile)))
        {
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                string name = "/" + entry.FullName.TrimStart('/');
                if (!name.StartsWith(folderPath) || name.EndsWith("/")) continue;
                if (fileName != string.Empty && name != fileName) continue;
                using (Stream stream = entry.Open())
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    list.Add(new SpriteData(name, memory.ToArray()));
                }
            }
        }
        if (list.Count > 0)
        {
            spriteDataDic[folderPath] = list.ToArray();
        }
    }

    /// <summary>
    /// Makes sprites of image bytes keyed by path; an xml text is a sprite sheet
    /// (&lt;SubTexture name x y width height/&gt;) of the image of the same name.
    /// </summary>
    public void BinLoad(Dictionary<string, byte[]> images, Dictionary<string, string> xmls, int priority)
    {
        foreach (KeyValuePair<string, byte[]> image in images)
        {
            string key = SpriteKey(image.Key);
            Texture2D texture = new Texture2D(2, 2);
            texture.name = key;
            if (!texture.LoadImage(image.Value)) continue;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = key;
            spriteDic[key] = sprite;
        }
        foreach (KeyValuePair<string, string> xml in xmls)
        {
            string sheetKey = SpriteKey(xml.Key);
            if (!spriteDic.TryGetValue(sheetKey, out Sprite sheet)) continue;
            string dir = sheetKey.Substring(0, sheetKey.LastIndexOf('/') + 1);
            foreach (Match m in Regex.Matches(xml.Value, "<SubTexture\\s+name=\"([^\"]+)\"\\s+x=\"(\\d+)\"\\s+y=\"(\\d+)\"\\s+width=\"(\\d+)\"\\s+height=\"(\\d+)\""))
            {
                Rect rect = new Rect(int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value));
                Sprite sprite = Sprite.Create(sheet.texture, rect, new Vector2(0.5f, 0.5f));
                sprite.name = dir + Path.GetFileNameWithoutExtension(m.Groups[1].Value);
                spriteDic[sprite.name] = sprite;
            }
        }
    }

    /// <summary>
    /// Loads loose files given by their full paths; images already held are not read again.
    /// </summary>
    public void Load(string[] pngPaths, string[] xmlPaths)
    {
        Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
        foreach (string path in pngPaths)
        {
            if (spriteDic.ContainsKey(SpriteKey(path))) continue;
            images[path] = File.ReadAllBytes(path);
        }
        Dictionary<string, string> xmls = new Dictionary<string, string>();
        foreach (string path in xmlPaths)
        {
            xmls[path] = File.ReadAllText(path);
        }
        BinLoad(images, xmls, 0);
    }

    /// <summary>
    /// The sprite "&lt;dir&gt;/&lt;name&gt;", or null when it was never loaded.
    /// </summary>
    public Sprite GetSprite(string key)
    {
        Sprite sprite;
        return spriteDic.TryGetValue(key, out sprite) ? sprite : null;
    }

    /// <summary>"/any/where/gameui/map/x.png" and "/gameui/map/x.xml" give "map/x".</summary>
    private static string SpriteKey(string path)
    {
        string p = path.Replace('\\', '/');
        int at = p.LastIndexOf("/gameui/");
        if (at >= 0) p = p.Substring(at + "/gameui/".Length);
        int dot = p.LastIndexOf('.');
        return dot > p.LastIndexOf('/') ? p.Substring(0, dot) : p;
    }
}
