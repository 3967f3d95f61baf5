using System.Windows.Documents;

namespace JTAlertV2.Manager.Windows.Controls;

/* XAML Usage:

<?Mapping XmlNamespace="controls" ClrNamespace="JTAlertV2.Manager.Windows.Controls" ?>
<controls:HyperlinkCommander Command="{Binding MyCommand}" >
        <TextBlock>Link Text</TextBlock>
</controls:HyperlinkCommander>

 */

public class HyperlinkCommander : Hyperlink
{
    /// <summary>
    /// Base OnClick is not called, so the Click event is not raised here. The command always
    /// receives null, whatever CommandParameter holds.
    /// </summary>
    protected override void OnClick()
    {
        Command.Execute(null);
    }
}
