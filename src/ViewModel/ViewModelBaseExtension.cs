/*
 * Gives any ViewModelBase a display name, but stores it in one static field, so the last SetName
 * call wins for every view model.
 */
using GalaSoft.MvvmLight;

namespace FillBlank.ViewModel
{
    public static class ViewModelBaseExtension
    {
        public static string _Name;

        public static void SetName(this ViewModelBase vmb, string str)
        {
            _Name = str;
        }

        public static string DisplayName(this ViewModelBase vmb)
        {
            return _Name;
        }
    }
}
