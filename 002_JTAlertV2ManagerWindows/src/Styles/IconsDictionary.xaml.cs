/*
 * Resource dictionary code-behind whose constructor only calls the base constructor.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.Styles
{
    public partial class IconsDictionary : ResourceDictionary
    {
        public IconsDictionary() : base()
        {
        }
    }
}
