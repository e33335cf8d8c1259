/*
 * A statistic saying that a view of the given kind was opened.
 */
namespace DeepL.Models.Statistics.Domain
{
    public class ViewOpenedStatistic
    {
        public ViewOpenedStatistic(ViewOpenedKind kind)
        {
            Kind = kind;
        }

        public ViewOpenedKind Kind { get; }
    }
}
