using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DeepL.Tests.ViewModels.SavedTranslations")]
[assembly: InternalsVisibleTo("DeepL.Tests.ViewModels.SavedTranslations.Display")]

namespace DeepL.ViewModels.SavedTranslations
{
    internal class AssemblyInfo
    {
    }
}
