using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Serialization;
using JTAlertV2.Core;

public class ConfigurationTests
{
    public class TestConfig : IConfig
    {
        public string Sender { get; set; } = "N0CALL";
        public IWindowConfig Window { get; set; } = new WindowConfig(0, 0, 400, 400, false);
    }

    [Fact]
    public void WriteConfigFileWritesTheBsonFileAndAJsonCopy()
    {
        var dir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        var file = new FileInfo(Path.Combine(dir.FullName, "Messaging.cfg"));
        var config = new TestConfig { Sender = "K1ABC" };
        config.Window.Left = 120;
        config.Window.ZoomScale = 1.5;
        try
        {
            Configuration.WriteConfigFile(file, config);
            var bson = Bson.ReadFromFile<TestConfig>(file, true, false);
            var json = Json.ReadFromFile<TestConfig>(new FileInfo(file.FullName + ".json"), true);
            foreach (var read in new[] { bson, json })
            {
                Assert.Equal("K1ABC", read.Sender);
                Assert.Equal(120, read.Window.Left);
                Assert.Equal(1.5, read.Window.ZoomScale);
                Assert.Equal(400, read.Window.Width);
            }

            // A null config leaves the files as they were.
            Configuration.WriteConfigFile<TestConfig>(file, null);
            Assert.Equal("K1ABC", Bson.ReadFromFile<TestConfig>(file, true, false).Sender);
        }
        finally
        {
            if (dir.Exists) dir.Delete(true);
        }
    }
}
