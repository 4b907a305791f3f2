/*
 * Runs the installer's Main with console output captured, then checks the plugin file it writes
 * for each supported build and the message it prints for each bad argument set.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

public class InstallWiresharkPluginTests
{
    private static string Run(params string[] args)
    {
        var output = new StringWriter();
        var previous = Console.Out;
        Console.SetOut(output);
        // The console writer is restored in finally, even if Main throws.
        try { InstallWiresharkPlugin.Program.Main(args); }
        finally { Console.SetOut(previous); }
        return output.ToString().Trim();
    }

    private static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Theory]
    [InlineData("64bit", "64-bit")]
    [InlineData("32bit", "32-bit")]
    public void InstallWritesThePluginOfThatVersion(string version, string build)
    {
        var folder = NewFolder();
        Assert.Equal("Plugin written successfully!", Run(folder, version));
        var written = Directory.GetFiles(folder);
        Assert.Equal(Path.Combine(folder, version + "-CANvas-Wireshark-Plugin-RenteTec_7.1.dll"), Assert.Single(written));
        // The written bytes must contain the build text as ASCII.
        Assert.Contains(build, Encoding.ASCII.GetString(File.ReadAllBytes(written[0])));
    }

    [Fact]
    public void WrongArgumentsWriteNothing()
    {
        var folder = NewFolder();
        Assert.Equal("Usage: <PluginPath> <64bit or 32bit>", Run(folder));
        Assert.Equal("Plugin path does not exists!", Run(Path.Combine(folder, "missing"), "64bit"));
        Assert.Equal("Version not supported!", Run(folder, "16bit"));
        // None of the three failures leaves anything in the folder.
        Assert.Empty(Directory.GetFileSystemEntries(folder));
    }
}
