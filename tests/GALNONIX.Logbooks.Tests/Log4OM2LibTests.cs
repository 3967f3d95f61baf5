/*
 * Writes a Log4OM v2 JSON config with two user configurations and checks that Log4OM2Lib picks the
 * one named by RunningConfigurationId. It also checks that ToString reports that configuration
 * without its password, and that Refresh drops everything once the file is gone.
 */
using GALNONIX.Logbooks.Log4OM2;

public class Log4OM2LibTests
{
    [Fact]
    public void ReadsTheRunningConfigurationAndClearsItWhenTheFileGoes()
    {
        string dir = Directory.CreateDirectory(Path.Combine(TestEnv.AppData, "Log4OM2", "Configuration")).FullName;
        string file = Path.Combine(dir, "config.xml");
        File.WriteAllText(file, @"{ ""RunningConfigurationId"": ""b"", ""UserConfigs"": [
            { ""ConfigurationId"": ""a"", ""FriendlyDescription"": ""Home"", ""DbConfiguration"": { ""DatabaseType"": 1, ""Path"": ""/logs/home.SQLite"" } },
            { ""ConfigurationId"": ""b"", ""FriendlyDescription"": ""Club"", ""DbConfiguration"": { ""DatabaseType"": 2, ""Address"": ""127.0.0.1"", ""Port"": 3306, ""DatabaseName"": ""log"", ""Password"": ""s3cret"" } } ] }");

        var lib = new Log4OM2Lib();
        Assert.Equal("Club", lib.ConfigDescription);
        Assert.Equal("127.0.0.1", lib.DbConfiguration.Address);
        Assert.Contains("Log Type :   MySQL", lib.ToString());
        Assert.Contains("DB Name :    log", lib.ToString());
        Assert.DoesNotContain("s3cret", lib.ToString());

        // Refresh must reread the disk: after the delete, DbConfiguration becomes null and
        // ConfigId becomes empty instead of keeping the old values.
        File.Delete(file);
        lib.Refresh();
        Assert.Null(lib.DbConfiguration);
        Assert.Equal("", lib.ConfigId);
    }
}
