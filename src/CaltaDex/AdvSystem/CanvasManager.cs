using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// Gives the main UI canvas.
    /// </summary>
    public class CanvasManager
    {
        public GameObject GetCanvasObject()
        {
            return GameObject.Find("Canvas");
        }
    }
}
