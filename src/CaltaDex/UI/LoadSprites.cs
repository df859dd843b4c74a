using System.IO;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Loads the sprites of the engine's windows and screens (gameui/common).
    /// </summary>
    public class LoadSprites
    {
        /// <summary>
        /// The dialog, notice and engine screen sprites.
        /// </summary>
        public void DialogSprites()
        {
            ResourceManager resources = SingletonMonoBehaviour<ResourceManager>.Instance;
            string folder = Application.streamingAssetsPath + "/gameui/common/";
            resources.Load(Directory.GetFiles(folder, "*png", SearchOption.AllDirectories), Directory.GetFiles(folder, "*xml", SearchOption.AllDirectories));
        }
    }
}
