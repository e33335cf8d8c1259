namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// Stores the detached window's position and size; a value never stored is null.
    /// </summary>
    public interface ISavedTranslationsWindowHandling
    {
        double? WindowWidth { get; }
        double? WindowHeight { get; }
        double? WindowTop { get; }
        double? WindowLeft { get; }

        void SetPosition(double left, double top, double width, double height);
    }
}
