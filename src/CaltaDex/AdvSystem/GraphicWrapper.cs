using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The adventure's graphics layer: the objects the adventure scene shows.
    /// </summary>
    public class GraphicWrapper
    {
        private readonly List<GameObject> graphics = new List<GameObject>();

        public void Add(GameObject graphic)
        {
            graphics.Add(graphic);
        }

        /// <summary>
        /// Hides every graphic the adventure shows, before the game screens take over.
        /// </summary>
        public void Destroy()
        {
            foreach (GameObject graphic in graphics)
            {
                if (graphic != null) graphic.SetActive(false);
            }
            graphics.Clear();
        }
    }
}
