/*
 * Builds one ToggleButtonController child per sprite key, in key order, and keeps them in a public
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// A row of independent toggles, one per sprite key and in key order.
    /// </summary>
    public class MultiToggleButtonController : UIBaseObjectController
    {
        public List<ToggleButtonController> MultiToggleButtons = new List<ToggleButtonController>();

        public virtual void SetupComponent(string[] spriteKeys)
        {
            // Clearing first makes a repeated setup replace the row instead of extending it.
            foreach (ToggleButtonController old in MultiToggleButtons) Destroy(old.gameObject);
            MultiToggleButtons.Clear();
            foreach (string key in spriteKeys)
            {
                // The child is named from the part after the key's last slash: "a/b" gives "b",
                // and a key without a slash is kept whole.
                ToggleButtonController toggle = UIManager.Create<ToggleButtonController>(gameObject, key.Substring(key.LastIndexOf('/') + 1));
                toggle.SetupComponent(key);
                MultiToggleButtons.Add(toggle);
            }
        }
    }
}
