namespace DeepL.ViewModels.SavedTranslations
{
    /// <summary>
    /// SavedTranslationsViewModel returns the same 30 from its own literal rather than reading this
    /// constant.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The duration of the trial login (in days)
        /// </summary>
        public const int TryDeepLProDays = 30;
    }
}
