/*
 * Carries no data; its type alone, observed through IEventAggregator, is the message.
 */
namespace DeepL.Models.Messages.SavedTranslations
{
    public class SavedTranslationsError
    {
    }
}
