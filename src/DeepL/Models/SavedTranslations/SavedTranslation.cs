/*
 * An immutable record of two languages and two texts, compared by value, so copies count as
 * duplicates in lists and hash sets.
 */
namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// One saved translation. Two instances with the same languages and texts are equal.
    /// </summary>
    public sealed class SavedTranslation
    {
        public SavedTranslation(string sourceLanguage, string targetLanguage, string sourceText, string targetText)
        {
            SourceLanguage = sourceLanguage;
            TargetLanguage = targetLanguage;
            SourceText = sourceText;
            TargetText = targetText;
        }

        public string SourceLanguage { get; }
        public string TargetLanguage { get; }
        public string SourceText { get; }
        public string TargetText { get; }

        public override bool Equals(object? obj)
        {
            // Tuple == compares the four strings in pairs with string ==, which is ordinal, so
            // "EN" and "en" differ and two nulls match.
            return obj is SavedTranslation other && (SourceLanguage, TargetLanguage, SourceText, TargetText) == (other.SourceLanguage, other.TargetLanguage, other.SourceText, other.TargetText);
        }

        public override int GetHashCode()
        {
            // Hashes the same four values that Equals compares, so equal instances hash alike, as
            // Remove, Distinct and dictionaries need.
            return (SourceLanguage, TargetLanguage, SourceText, TargetText).GetHashCode();
        }
    }
}
