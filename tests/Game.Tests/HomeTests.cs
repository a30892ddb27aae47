using System.IO;
using Xunit;

/// <summary>The home jobs, played through the host as a player would.</summary>
public class HomeTests
{
    [Fact]
    public void StartOnAFirstRunAndQuickStartLaterLoadTheRace()
    {
        HostSession session = new HostSession();
        string first = session.Run("click Splash/Start", "wait 1", "show", "wait 6", "click Splash/Start");
        Assert.Contains("Loading/Progress = \"", first);
        Assert.Contains("no active object at Splash/Start", first);
        string later = session.Run("click Splash/QuickStart", "wait 1", "show", "wait 6", "click Splash/Start");
        Assert.Contains("Loading/Progress = \"", later);
        Assert.Contains("no active object at Splash/Start", later);
    }
}
