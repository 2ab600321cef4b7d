using Xunit;

namespace Config.Tests;

/// <summary>
/// Tests that change or read the working directory, or share ConfigManager's caches, run here one at a time.
/// </summary>
[CollectionDefinition("WorkingDirectory", DisableParallelization = true)]
public class WorkingDirectoryCollection { }

internal static class TestFiles
{
    public static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "config-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static bool Poll(Func<bool> done, int timeoutMs = 5000)
    {
        var end = DateTime.Now.AddMilliseconds(timeoutMs);
        while (!done() && DateTime.Now < end) Thread.Sleep(50);
        return done();
    }

    /// <summary>Runs an action with a fresh temporary folder as the working directory.</summary>
    public static async Task InFolder(Func<string, Task> action)
    {
        var old = Environment.CurrentDirectory;
        var dir = NewFolder();
        Environment.CurrentDirectory = dir;
        try { await action(dir); }
        finally { Environment.CurrentDirectory = old; }
    }
}
