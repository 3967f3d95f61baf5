/*
 * Tests the core command-line parser, the binary file serializer and the line-based TCP client,
 * the last against a server task on a loopback port. The server follows a fixed script of
 * greeting, reading and replying that the client's calls must match step by step.
 */
using System.Net;
using System.Net.Sockets;
using GALNONIX.Core;
using GALNONIX.Core.Serialization;

public class CoreTests
{
    [Fact]
    public void CLParserReadsSwitchesByKey()
    {
        // The command line AdifImport is started with (005 Program.Main.cs reads in, out, call, instance).
        var cl = new CLParser(new[] { "/in=C:\\Logs\\my log.adi", "-OUT:C:\\Data\\out.sqlite", "--call=\"k1abc\"", "stray", "/call=VK2XYZ" });

        // Switches may begin with /, - or --, use = or :, and lose surrounding quotes, and keys
        // match regardless of case.
        Assert.Equal("C:\\Logs\\my log.adi", cl["in"]);
        Assert.Equal("C:\\Data\\out.sqlite", cl["out"]);
        // The call key is given twice, and the later value wins.
        Assert.Equal("VK2XYZ", cl["CALL"]);
        // A key that was never given yields an empty string, and the stray word without a switch
        // is ignored.
        Assert.Equal(string.Empty, cl["instance"]);
    }

    [Fact]
    public void BinaryReadsPlainAndCompressedFilesWhateverTheFlag()
    {
        var file = new FileInfo(Path.GetTempFileName());
        try
        {
            var list = new List<string> { "a.filter", "b.layout" };
            foreach (var compress in new[] { false, true })
            {
                Binary.WriteToFile(file, list, compress);
                // Whatever flag the file was written with, reading it with either flag gives back
                // the same list.
                Assert.Equal(list, Binary.ReadFromFile<List<string>>(file, compress: false));
                Assert.Equal(list, Binary.ReadFromFile<List<string>>(file, compress: true));
            }

            File.WriteAllText(file.FullName, "not binary");
            // Content that is not serialized data, and a missing file, both give null instead of
            // throwing.
            Assert.Null(Binary.ReadFromFile<List<string>>(file, false));
            file.Delete();
            Assert.Null(Binary.ReadFromFile<List<string>>(file, false));
        }
        finally
        {
            file.Delete();
        }
    }

    [Fact]
    public async Task SimpleTcpClientGetsLineRepliesAndNullOnTimeout()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var server = Task.Run(() =>
        {
            using (var c = listener.AcceptTcpClient())
            using (var r = new StreamReader(c.GetStream()))
            using (var w = new StreamWriter(c.GetStream()) { AutoFlush = true })
            {
                // The server greets first, then reads the client's empty line and the request
                // line, answers with two lines and reads one more line before closing.
                w.Write("[[CONNECT]]\r\n");
                r.ReadLine();
                var request = r.ReadLine();
                w.Write("[[OK]] " + request + " \r\nsecond\r\n");
                r.ReadLine();
            }
        });

        using (var client = new SimpleTcpClient { AutoTrimStrings = true })
        {
            client.Connect("127.0.0.1", port);
            // Writing an empty line pairs the client with the greeting that is already waiting.
            Assert.Equal("[[CONNECT]]", client.WriteLineAndGetReply(string.Empty, TimeSpan.FromSeconds(5)).MessageString);
            // AutoTrimStrings strips the space the server put after the echoed request.
            Assert.Equal("[[OK]] [[DATA]] /type=\"EU\" [[END]]", client.WriteLineAndGetReply("[[DATA]] /type=\"EU\" [[END]]", TimeSpan.FromSeconds(5)).MessageString);
            // The second line was already sent, so it becomes the reply to next.
            Assert.Equal("second", client.WriteLineAndGetReply("next", TimeSpan.FromSeconds(5)).MessageString);
            // The server sends nothing more, so this call waits out its 300 ms and returns null.
            Assert.Null(client.WriteLineAndGetReply("[[CLOSE]]", TimeSpan.FromMilliseconds(300)));
            client.Disconnect();
        }
        // Awaiting the server task makes any server-side exception fail the test.
        await server;
        listener.Stop();
    }
}
