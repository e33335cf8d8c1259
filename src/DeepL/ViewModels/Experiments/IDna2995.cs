namespace DeepL.ViewModels.Experiments
{
    /// <summary>
    /// The experiment flag that switches the panel's texts to their vocabulary variants.
    /// </summary>
    public interface IDna2995
    {
        bool ShowVocabularyText { get; }
    }
}
