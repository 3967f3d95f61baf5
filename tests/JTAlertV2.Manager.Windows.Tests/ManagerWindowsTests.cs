using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Ham;
using JTAlertV2.Manager.Windows;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Manager.Windows.Spotters.Models;

// Only code that loads without WPF types; the windows themselves are followed through the code.
public class ManagerWindowsTests
{
    private static IEnumerable<ViewType> AllViewTypes => Enum.GetValues(typeof(ViewType)).Cast<ViewType>();

    [Fact]
    public void ViewTypeSettingsCoverEveryTypeAndOnlyAlertListsMayPersist()
    {
        var state = new ViewTypesState();

        Assert.Equal(AllViewTypes.Count(), state.Property.Count);
        foreach (ViewType v in AllViewTypes)
        {
            Assert.Equal(v.IsAllowPersist(), state.Property[v].IsAllowPersist);
            Assert.Equal(v == ViewType.Alert_Callers, state.Property[v].IsPersisted);
        }
        Assert.False(ViewType.Alerts_Any.IsAllowPersist());
        Assert.Equal("DX Entities", ViewType.Alert_Dxcc.GetHeader());
    }

    [Fact]
    public void EachViewTypeTakesAtMostOneOfTheSharedSorts()
    {
        ViewType[] ownSort = { ViewType.Decodes_B4, ViewType.SNR_High_Decodes, ViewType.SNR_Low_Decodes, ViewType.Distance_Decodes, ViewType.Alert_Callers };
        foreach (ViewType v in AllViewTypes)
        {
            Assert.False(v.IsAlphaSortable() && v.IsPersistSortable(), v.ToString());
            Assert.Equal(!ownSort.Contains(v), v.IsAlphaSortable() || v.IsPersistSortable());
        }
    }

    [Fact]
    public void WindowOperationsReachOnlyTheTokenTheyWereSentUnder()
    {
        var messenger = new StrongReferenceMessenger();
        var recipient = new object();
        var got = new List<string>();
        messenger.Register<WidowOperationMessage, MessageToken>(recipient, MessageToken.WindowMinimize, (r, m) => got.Add(m.Value));

        messenger.Send(new WidowOperationMessage("Messaging A"), MessageToken.WindowRestore);
        messenger.Send(new WidowOperationMessage("Messaging B"), new MessageToken("WindowMinimize"));

        Assert.Equal(new[] { "Messaging B" }, got);
    }

    [Fact]
    public void SpotAgeIsHumanizedToMinutes()
    {
        var spot = new SpotterModel { SpotDateTime = DateTime.UtcNow - new TimeSpan(1, 5, 30) };

        Assert.Equal("1 hour, 5 minutes", spot.Age);
    }

    [Fact]
    public void CountryAndContinentListsServeTheCallsignsFilter()
    {
        var continents = (List<Continent>)ContinentLib.List;
        continents.RemoveAt(0);
        Assert.Equal(7, continents.Count);
        Assert.Equal(string.Empty, ContinentLib.List[0].Code);

        Assert.Equal("Canada", DxccCountryLib.Countries[1].Name);
        Assert.Equal(DxccCountryLib.Countries[291], new DxccCountry(291, "K", "saved"));

        Assert.Equal(" +0.2", Misc.DTFormatted(0.24));
        Assert.Equal(" -1.3", Misc.DTFormatted(-1.26));
    }
}
