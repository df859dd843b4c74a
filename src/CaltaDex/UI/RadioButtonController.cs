using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// A row of toggles, one per sprite key and in key order, of which at most one is on.
    /// </summary>
    public class RadioButtonController : UIBaseObjectController
    {
        public List<ToggleButtonController> ToggleButtonList = new List<ToggleButtonController>();

        public void SetupComponent(string[] spriteKeys)
        {
            foreach (ToggleButtonController old in ToggleButtonList) Destroy(old.gameObject);
            ToggleButtonList.Clear();
            foreach (string key in spriteKeys)
            {
                ToggleButtonController toggle = UIManager.Create<ToggleButtonController>(gameObject, key.Substring(key.LastIndexOf('/') + 1));
                toggle.SetupComponent(key);
                toggle.ToggleComponent.onValueChanged.AddListener(isOn => { if (isOn) TurnOthersOff(toggle); });
                ToggleButtonList.Add(toggle);
            }
        }

        private void TurnOthersOff(ToggleButtonController on)
        {
            foreach (ToggleButtonController toggle in ToggleButtonList)
            {
                if (toggle != on) toggle.SetIsOn(false);
            }
        }
    }
}
