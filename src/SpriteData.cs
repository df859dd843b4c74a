/// <summary>
/// One file taken out of the packed gameui.bin archive.
/// </summary>
public class SpriteData
{
    public SpriteData(string _fileName, byte[] _fileData)
    {
        fileName = _fileName;
        fileData = _fileData;
    }

    public string fileName { get; private set; }    // "/gameui/map/x.png"
    public byte[] fileData { get; private set; }
}
