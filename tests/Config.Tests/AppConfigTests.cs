/*
 * Exercises the static AppConfig settings store by adding, reading as string or converted types,
 * updating and removing keys; the AppSettings collection keeps these tests from running in
 * parallel with ConfigKeysTests.
 */
using Config.App;
using Xunit;

namespace Config.Tests;

[Collection("AppSettings")]
public class AppConfigTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own random key.
    /// </summary>
    private readonly string _key = "test." + Guid.NewGuid().ToString("N");

    [Fact]
    public void AddGetUpdateRemove()
    {
        AppConfig.Add(_key, "5");
        Assert.Equal("5", AppConfig.Get(_key));
        Assert.Equal(5, AppConfig.Get<int>(_key));
        Assert.Equal(5, AppConfig.Get<int?>(_key));
        // A missing key read as a nullable type gives null.
        Assert.Null(AppConfig.Get<int?>(_key + ".missing"));

        AppConfig.Update(_key, 6);
        Assert.Equal("6", AppConfig.Get(_key));

        AppConfig.Remove(_key);
        // After removal, Get returns an empty string rather than null.
        Assert.Equal(string.Empty, AppConfig.Get(_key));
    }

    [Fact]
    public void UpdateOfMissingKeyCreatesNothing()
    {
        // Update on a key that was never added does not create it.
        AppConfig.Update(_key, "x");
        Assert.Equal(string.Empty, AppConfig.Get(_key));
    }

    [Fact]
    public void UnconvertibleValueGivesDefault()
    {
        AppConfig.Add(_key, "abc");
        // "abc" cannot convert to int, so the supplied default 7 comes back.
        Assert.Equal(7, AppConfig.Get(_key, 7));
        AppConfig.Remove(_key);
    }
}
