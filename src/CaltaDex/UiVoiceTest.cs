namespace CaltaDex
{
    /// <summary>
    /// One voice of the voice test: its group, root folder and file name.
    /// </summary>
    public class UiVoiceTest
    {
        public UiVoiceTest(int _voiceGroup, string _rootPath, string _fileName)
        {
            voiceGroup = _voiceGroup;
            rootPath = _rootPath;
            fileName = _fileName;
        }

        public int voiceGroup { get; private set; }
        public string rootPath { get; private set; }
        public string fileName { get; private set; }
    }
}
