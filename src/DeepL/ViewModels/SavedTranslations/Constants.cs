namespace DeepL.ViewModels.SavedTranslations
{
    public static class Constants
    {
        /// <summary>
        /// The duration of the trial login (in days)
        /// </summary>
        public const int TryDeepLProDays = 30;
    }
}
