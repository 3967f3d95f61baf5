/*
 * Checks string helpers, list tailing and Maidenhead locator distance and bearing against fixed
 * expected values.
 */
using GALNONIX.Common.Mixed.Extensions;
using GALNONIX.Common.Mixed.Ham;
using GALNONIX.Common.Mixed.Strings;

public class StringAndListTests
{
    [Fact]
    public void ApiKeyIsAStableLowercaseGuidOfTheMd5()
    {
        // The recipe of the Manager's AppArgs.ApiKey for Instance 2, "AB", "1.0", ports 100 and 200.
        string key = StringLib.FakeMD5Guid(StringLib.MD5("2AB1.0100200"));
        // The fixed expected value catches any change in how the key is derived, and the second
        // call shows the same input always gives the same key.
        Assert.Equal("95f57612-51f7-944e-100b-76ed4afa5a76", key);
        Assert.Equal(key, StringLib.FakeMD5Guid(StringLib.MD5("2AB1.0100200")));
        // Input that is not a hex hash is rejected with FormatException.
        Assert.Throws<FormatException>(() => StringLib.FakeMD5Guid("not a hash"));
    }

    [Fact]
    public void ReplaceCaseInsensitiveTakesAnyCaseAndALiteralReplacement()
    {
        Assert.Equal(@"C:\x\Home", StringLib.ReplaceCaseInsensitive(@"C:\x\Home.LAYOUT", ".layout", string.Empty));
        // The $0 comes out literally, so the replacement is not read as a regular-expression
        // substitution.
        Assert.Equal("a.$0", "a.B".ReplaceCaseInsensitive("b", "$0"));
        // Wsjtx.RigName rights the case of the program name with it before its case-sensitive match.
        Assert.Equal("IC-7300", "wsjt-x - IC-7300".RigName());
    }

    [Fact]
    public void TailKeepsTheLastLinesInOrder()
    {
        var lines = Enumerable.Range(1, 2000).Select(i => i.ToString());
        // Keeping 500 of 2000 lines starts at 2000 - 500 + 1 = 1501 and ends at 2000.
        var kept = lines.Tail(500).ToList();
        Assert.Equal(500, kept.Count);
        Assert.Equal("1501", kept.First());
        Assert.Equal("2000", kept.Last());
        // Asking for more items than exist returns all of them, and zero returns none.
        Assert.Equal(3, new[] { 1, 2, 3 }.Tail(10).Count());
        Assert.Empty(new[] { 1, 2, 3 }.Tail(0));
    }

    [Theory]
    [InlineData("FN42", "JN88", 6500.88, 50.98)]
    [InlineData("FN42aa", "JN88rf", 6640.11, 50.48)]
    public void LocatorDistanceAndAzimuthShortAndLongPath(string from, string to, double km, double azimuth)
    {
        double d = MaidenheadLocator.Distance(from, to);
        double a = MaidenheadLocator.Azimuth(from, to);
        // Both values are compared to one decimal place.
        Assert.Equal(km, d, 1);
        Assert.Equal(azimuth, a, 1);
        // Long path is the circumference minus the short path, e.g. 40030.17 - 6500.88 = 33529.29
        // km, and its bearing is the short one turned 180 degrees, e.g. 50.98 becomes 230.98.
        Assert.Equal(40030.17 - km, MaidenheadLocator.DistanceLongPath(d), 1);
        Assert.Equal((azimuth + 180) % 360, MaidenheadLocator.AzimuthLongPath(a), 1);
    }
}
