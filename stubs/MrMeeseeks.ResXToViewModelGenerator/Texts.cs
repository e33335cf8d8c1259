// Stand-in for what the source generator MrMeeseeks.ResXToViewModelGenerator writes, which the
// registry does not serve; written from this library's callers and compiled into the library.
using System.Globalization;
using System.Resources;

namespace MrMeeseeks.ResXToViewModelGenerator
{
    /// <summary>
    /// The texts of one culture, a property for each name in the .resx.
    /// </summary>
    public class Texts
    {
        private readonly ResourceManager resourceManager;
        private readonly CultureInfo culture;

        public Texts(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }

        public string error_title => Get(nameof(error_title));
        public string saved_translations_title => Get(nameof(saved_translations_title));
        public string saved_translations_promote => Get(nameof(saved_translations_promote));
        public string saved_translations_promote_description => Get(nameof(saved_translations_promote_description));
        public string saved_translations_vocabulary => Get(nameof(saved_translations_vocabulary));
        public string saved_translations_promote_description_vocabulary => Get(nameof(saved_translations_promote_description_vocabulary));
        public string saved_translations_save => Get(nameof(saved_translations_save));
        public string saved_translations_reuse => Get(nameof(saved_translations_reuse));
        public string saved_translations_reuse_vocabulary => Get(nameof(saved_translations_reuse_vocabulary));
        public string saved_translations_nothing_saved => Get(nameof(saved_translations_nothing_saved));
        public string saved_translations_nothing_saved_vocabulary => Get(nameof(saved_translations_nothing_saved_vocabulary));
        public string saved_translations_storage_full => Get(nameof(saved_translations_storage_full));
        public string saved_translations_storage_full_description => Get(nameof(saved_translations_storage_full_description));
        public string saved_translations_error => Get(nameof(saved_translations_error));
        public string saved_translations_delete_question => Get(nameof(saved_translations_delete_question));
        public string saved_translations_delete_all_question => Get(nameof(saved_translations_delete_all_question));
        public string saved_translations_delete_undone => Get(nameof(saved_translations_delete_undone));
        public string saved_translations_delete => Get(nameof(saved_translations_delete));

        private string Get(string name) => resourceManager.GetString(name, culture)!;
    }
}
