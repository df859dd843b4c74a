using System;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The menu actions: save and load screens, quick save and load, title, help and config.
    /// </summary>
    public class AdvSystemUtility
    {
        private static AdvSystemUtility instance = new AdvSystemUtility();

        public static AdvSystemUtility GetInstance()
        {
            return instance;
        }

        public void SaveButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
        public void LoadButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
        public void QuickSaveButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
        public void QuickLoadButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
        public void TitleButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
        public void HelpButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
        public void ConfigButton_Click() { throw new NotImplementedException("see issue [Menus]"); }
    }
}
