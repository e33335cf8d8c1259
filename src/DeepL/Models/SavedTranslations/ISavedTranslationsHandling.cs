using System;
using System.Collections.Generic;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// Keeps the signed-in user's saved translations.
    /// </summary>
    public interface ISavedTranslationsHandling
    {
        /// <summary>
        /// Each translation that is newly saved.
        /// </summary>
        IObservable<SavedTranslation> ObserveSaves { get; }

        /// <summary>
        /// What the last Load found, oldest first.
        /// </summary>
        IEnumerable<SavedTranslation> SavedTranslations { get; }

        void Load();
        bool Delete(SavedTranslation savedTranslation);
        bool DeleteAll();
    }
}
