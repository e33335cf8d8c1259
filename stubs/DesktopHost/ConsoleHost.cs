// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System;
using DeepL.Models.SavedTranslations;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Experiments;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator;

namespace DesktopHost
{
    /// <summary>
    /// The program's windows, translator, log and experiment flag: prints what they are called with.
    /// </summary>
    public class ConsoleHost : IDisplaySavedTranslations, IDisplayExternalSites, ISwitchMainWindowPage, ITranslatorBridge, ILogger, IDna2995
    {
        public bool ShowVocabularyText { get; set; }

        public void Display(SavedTranslationsDisplayMode mode) => Console.WriteLine($"[panel] {mode}");

        public void ShowProSite(string cta) => Console.WriteLine($"[browser] upgrade page, cta {cta}");

        public void SwitchPage(MainWindowPage page) => Console.WriteLine($"[main window] {page} page");

        public void LoadTranslation(SavedTranslation savedTranslation) => Console.WriteLine($"[translator] loads {savedTranslation.SourceText} -> {savedTranslation.TargetText}");

        public void HasSavedTranslationsChanged(bool hasSavedTranslations) => Console.WriteLine($"[translator] has saved translations: {hasSavedTranslations}");

        public void Warning(string messageTemplate, params object[] propertyValues) => Console.WriteLine($"[log] {messageTemplate} {string.Join(", ", propertyValues)}");
    }
}
