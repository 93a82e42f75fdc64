/*
 * Two members: the first has value 0 and the second is set to 3.
 */
namespace FillBlank.ViewModel
{
    public enum BlankEnum
    {
        Бакалавр,
        Аспирант = 3
    }
}
