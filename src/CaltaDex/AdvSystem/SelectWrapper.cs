using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The adventure's choice-menu layer.
    /// </summary>
    public class SelectWrapper
    {
        private readonly List<GameObject> menu = new List<GameObject>();

        public void Add(GameObject item)
        {
            menu.Add(item);
        }

        /// <summary>
        /// Removes the choice menu.
        /// </summary>
        public void DeleteMenu()
        {
            foreach (GameObject item in menu)
            {
                if (item != null) Object.Destroy(item);
            }
            menu.Clear();
        }
    }
}
