using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns.Styles;
/// <summary>
/// Interaction logic for CallsignTileDictionary.xaml
/// </summary>
public partial class CallsignTileDictionary : ResourceDictionary
{
    /// <summary>
    /// Resource dictionary for callsign tiles; it has no logic of its own.
    /// </summary>
    public CallsignTileDictionary()
    {
    }
}
