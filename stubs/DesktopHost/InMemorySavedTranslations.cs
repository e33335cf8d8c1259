// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using DeepL.Models.SavedTranslations;

namespace DesktopHost
{
    /// <summary>
    /// The user's storage as an in-memory list; Load hands out what it holds at that moment.
    /// </summary>
    public class InMemorySavedTranslations : ISavedTranslationsHandling
    {
        private readonly List<SavedTranslation> storage;
        private readonly Subject<SavedTranslation> saves = new Subject<SavedTranslation>();
        private List<SavedTranslation> loaded = new List<SavedTranslation>();

        public InMemorySavedTranslations(params SavedTranslation[] stored)
        {
            storage = stored.ToList();
        }

        public IObservable<SavedTranslation> ObserveSaves => saves;
        public IEnumerable<SavedTranslation> SavedTranslations => loaded;

        public void Load() => loaded = storage.ToList();

        public void Save(SavedTranslation savedTranslation)
        {
            storage.Add(savedTranslation);
            saves.OnNext(savedTranslation);
        }

        public bool Delete(SavedTranslation savedTranslation) => storage.Remove(savedTranslation);

        public bool DeleteAll()
        {
            storage.Clear();
            return true;
        }
    }
}
