using System.Collections.Generic;

namespace CaltaDex.UI
{
    /// <summary>
    /// A row of toggles, one per sprite key and in key order, of which at most one is on.
    /// </summary>
    public class RadioButtonController : MultiToggleButtonController
    {
        public List<ToggleButtonController> ToggleButtonList
        {
            get { return MultiToggleButtons; }
        }

        public override void SetupComponent(string[] spriteKeys)
        {
            base.SetupComponent(spriteKeys);
            foreach (ToggleButtonController toggle in ToggleButtonList)
            {
                toggle.ToggleComponent.onValueChanged.AddListener(isOn => { if (isOn) TurnOthersOff(toggle); });
            }
        }

        private void TurnOthersOff(ToggleButtonController chosen)
        {
            foreach (ToggleButtonController toggle in ToggleButtonList)
            {
                if (toggle != chosen) toggle.SetIsOn(false);
            }
        }
    }
}
