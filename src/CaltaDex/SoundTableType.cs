namespace CaltaDex
{
    /// <summary>
    /// Sound test category.
    /// </summary>
    public enum SoundTableType
    {
        BGM,
        SE,
        VOICE
    }
}
