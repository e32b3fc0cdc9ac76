/*
 * Checks the lives counter and its neighbours: losing lives with the R key, getting one life back
 * per fifteen minutes up to five, the countdown text, and the coins bar's popups. It also checks
 * that lives and coins are kept in a saved file between runs. That test starts the built program
 * as separate processes and feeds them commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class LivesTests : Play
{
    [Fact]
    public void KeyRLosesLivesDownToTheCountdownAndNeverBelowZero()
    {
        OpenMenu();
        // Starting from five lives, two presses of R leave three; three more reach zero, where the
        // lives text turns into the countdown.
        string sShow = Run("key R", "key R", "show");
        Assert.Contains("TxtLives \"3\"", sShow);
        Assert.Contains("BtnBuyLife\n", sShow);
        Assert.Contains("TxtLives \"15:00\"", Run("key R", "key R", "key R", "show"));
        // One more press keeps the count at zero.
        Run("key R");
        Assert.Equal(0, LifeSystemManager.Instance.nLives);
        Assert.Equal(0, UserStorage.Instance.m_nLives);
        LifeSystemManager.Instance.AddLife(1);
        Assert.Contains("TxtLives \"1\"", Run("wait 0.02", "show"));
    }

    [Fact]
    public void EachFifteenMinutesGiveALifeBackUpToFive()
    {
        Open();
        LifeSystemManager pLives = LifeSystemManager.Instance;
        pLives.SetLives(1);
        // 47 minutes hold three full periods of 15 minutes, so one life becomes four. The same gap
        // again would give seven, but the count stops at five.
        pLives.m_nTimeStamp = DateTime.UtcNow.AddMinutes(-47).Ticks;
        Assert.Contains("Got a life", Run("wait 0.02"));
        Assert.Equal(4, UserStorage.Instance.m_nLives);
        pLives.m_nTimeStamp = DateTime.UtcNow.AddMinutes(-47).Ticks;
        Run("wait 0.02");
        Assert.Equal(5, UserStorage.Instance.m_nLives);
    }

    [Fact]
    public void CountdownShowsWhatIsLeftOfFifteenMinutes()
    {
        Open();
        LifeSystemManager.Instance.SetLives(0);
        // 200 seconds into a 900-second period leave 700 seconds, which is shown as 11:40.
        LifeSystemManager.Instance.m_nTimeStamp = DateTime.UtcNow.AddSeconds(-200).Ticks;
        Run("wait 0.02");
        Assert.Equal("11:40", LifeSystemManager.Instance.GetTimeAsString());
    }

    static string RunProgram(string sConfigFolder, string sInput)
    {
        // Starts the assembly that holds Scenes in a new dotnet process, with its standard input
        // and output redirected.
        var info = new ProcessStartInfo("dotnet", typeof(Scenes).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // XDG_CONFIG_HOME sends the saved preferences to the given folder, so runs that share a
        // folder also share their data.
        info.Environment["XDG_CONFIG_HOME"] = sConfigFolder;
        using var process = Process.Start(info);
        process.StandardInput.Write(sInput);
        // Input is closed before reading, so the program sees the end of its commands.
        process.StandardInput.Close();
        string sOut = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return sOut;
    }

    [Fact]
    public void LivesAndCoinsAreKeptBetweenRunsAndRefillFromTheSavedTime()
    {
        string sFolder = Path.Combine(Path.GetTempPath(), "ballshooter-runs-" + Guid.NewGuid());
        RunProgram(sFolder, "wait 5.1\nkey R\nkey R\nclick BtnBuyCoins\nclick BtnWatchVideo\n");
        string sShow = RunProgram(sFolder, "wait 5.1\nshow\n");
        Assert.Contains("TxtLives \"3\"", sShow);
        Assert.Contains("TxtCoins \"5\"", sShow);

        string sFile = Path.Combine(sFolder, "com.example.ballshooter", "PlayerPrefs.txt");
        // The saved Timestamp line is replaced by one that is 16 minutes old, which is one full
        // period, so the next run starts with one more life.
        File.WriteAllLines(sFile, File.ReadAllLines(sFile).Where(l => !l.StartsWith("Timestamp="))
            .Append("Timestamp=" + DateTime.UtcNow.AddMinutes(-16).Ticks));
        Assert.Contains("TxtLives \"4\"", RunProgram(sFolder, "wait 5.1\nshow\n"));
    }

    [Fact]
    public void CoinsBarOpensItsPopupsPaysFiveCoinsForAVideoOnceAndHidesItsPanel()
    {
        OpenLevel(0);
        // Going home from a paused level reaches the menu, where the coins bar can be used.
        Run("click BtnPause", "click BtnHome");
        string sShow = Run("key R", "click BtnBuyLife", "click BtnBuyCoins", "click BtnWatchVideo", "show");
        Assert.Contains("PopupBuyLife", sShow);
        Assert.Contains("PopupBuyCoins", sShow);
        Assert.Contains("PopupGetCoin", sShow);
        Assert.Contains("TxtCoins \"5\"", sShow);
        Assert.Equal(5, UserStorage.Instance.m_nCoins);

        var panel = GameObject.Find("PanelItems").GetComponent<DOTweenAnimation>();
        // ShowUI plays the panel's tween and HideUI rewinds it, as the DOTweenAnimation's
        // isPlaying field records.
        SocialItemBarManager.Instance.ShowUI();
        Assert.True(panel.isPlaying);
        SocialItemBarManager.Instance.HideUI();
        Assert.False(panel.isPlaying);
    }
}
