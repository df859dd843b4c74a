/*
 * Loads the common UI sprites either from an archive or from loose files under the streaming
 * assets folder. With the archive, the entries for one folder are split by file name into image
 * bytes and UTF-8 XML text and passed to BinLoad, then that folder entry is removed.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Loads the sprites of the engine's windows and screens (gameui/common), from the archive
    /// when there is one, as LoadSpriteTexture takes its folders.
    /// </summary>
    public class LoadSprites
    {
        /// <summary>
        /// The dialog, notice and engine screen sprites.
        /// </summary>
        public void DialogSprites()
        {
            ResourceManager resources = SingletonMonoBehaviour<ResourceManager>.Instance;
            if (resources.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/common/";
                resources.SetupSpriteData("gameui.bin", path);
                SpriteData[] entries;
                // If the archive holds no entries for this folder, nothing is loaded.
                if (!resources.spriteDataDic.TryGetValue(path, out entries))
                {
                    return;
                }
                Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
                Dictionary<string, string> xmls = new Dictionary<string, string>();
                // Entries are keyed by file name, so a repeated name keeps the last one.
                foreach (SpriteData entry in entries)
                {
                    if (entry.fileName.EndsWith(".xml"))
                    {
                        xmls[entry.fileName] = Encoding.UTF8.GetString(entry.fileData);
                    }
                    else
                    {
                        images[entry.fileName] = entry.fileData;
                    }
                }
                resources.BinLoad(images, xmls, 0);
                resources.spriteDataDic.Remove(path);
                return;
            }
            string folder = Application.streamingAssetsPath + "/gameui/common/";
            // Without the archive, PNG and XML files are gathered from the folder and all its
            // subfolders; the patterns match any name ending in png or xml.
            resources.Load(Directory.GetFiles(folder, "*png", SearchOption.AllDirectories), Directory.GetFiles(folder, "*xml", SearchOption.AllDirectories));
        }
    }
}
