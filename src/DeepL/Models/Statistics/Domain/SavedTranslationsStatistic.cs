/*
 * Pairs one panel action with a count; in the tests, Count is the number of saved translations,
 * taken after a delete.
 */
namespace DeepL.Models.Statistics.Domain
{
    public class SavedTranslationsStatistic
    {
        public SavedTranslationsStatistic(SavedTranslationsAction action, int count)
        {
            Action = action;
            Count = count;
        }

        public SavedTranslationsAction Action { get; }
        public int Count { get; }

        public enum SavedTranslationsAction
        {
            Open,
            LoadTranslation,
            DeleteTranslation,
            DeleteAll
        }
    }
}
