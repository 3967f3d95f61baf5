/*
 * Feeds comma-separated "label|count" lines into ActivityBandHeat to check the summed counts, and
 * drives SetAnimation with a busy and a quiet source to check when a band blinks.
 */
using JTAlertV2.Shared;

public class ActivityBandHeatTests
{
    /// <summary>
    /// Nineteen entries: index 8 carries the 20m count, index 18 the total, and every other entry a
    /// count of 1.
    /// </summary>
    private static string Line(int band20m, int total) =>
        string.Join(",", Enumerable.Range(0, 19).Select(i => i == 8 ? $"FT8|{band20m}" : i == 18 ? $"ALL|{total}" : "x|1"));

    [Fact]
    public void AddSumsTheCountsAndRefusesAShortLine()
    {
        var heat = new ActivityBandHeat();
        heat.Add(Line(12, 40));
        heat.Add(Line(3, 5));
        Assert.Equal(15, heat.Band20m);
        Assert.Equal(2, heat.Band2200m);
        // 12 + 3 gives 15 for 20m, the 1s of the two lines give 2 for 2200m, and 40 + 5 gives 45.
        Assert.Equal(45, heat.Total);

        // A two-entry line is rejected, and the 20m sum stays 15.
        Assert.Throws<Exception>(() => heat.Add("x|1,x|2"));
        Assert.Equal(15, heat.Band20m);
    }

    [Fact]
    public void ABusyBandBlinksForItsCyclesThenWaitsUntilItGoesQuiet()
    {
        // 50 and 10 lie on either side of the 20 passed to SetAnimation.
        var busy = new ActivityBandHeat { Band20m = 50 };
        var quiet = new ActivityBandHeat { Band20m = 10 };
        var view = new ActivityBandHeat();

        var seen = new List<bool>();
        view.SetAnimation(quiet, 20, 2);      // re-arms the band
        for (int i = 0; i < 5; i++)
        {
            view.SetAnimation(busy, 20, 2);
            seen.Add(view.Blink20m);
        }
        // The band blinks for two calls, matching the 2 passed, then stays off while the source
        // remains busy.
        Assert.Equal(new[] { true, true, false, false, false }, seen);

        // Going quiet stops the blink and re-arms the band, so the next busy call blinks again.
        view.SetAnimation(quiet, 20, 2);
        Assert.False(view.Blink20m);
        view.SetAnimation(busy, 20, 2);
        Assert.True(view.Blink20m);
    }
}
