using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the program as the example starts it: its scenes, the stand-in's loop and the user's commands.
public abstract class Play
{
    protected StringWriter m_pOut = new StringWriter();

    static Play()
    {
        Scenes.Register();
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "ballshooter-tests-" + Guid.NewGuid());
    }

    // A new run from the scene, with full lives, no coins and the first level.
    protected void Open(string sScene = "StartScene")
    {
        Engine.Reset();
        Engine.Out = m_pOut;
        UserStorage.Instance.m_nLives = 5;
        UserStorage.Instance.m_nCoins = 0;
        UserStorage.Instance.m_sTimestamp = DateTime.UtcNow.Ticks.ToString();
        TheGameModes.global_nIndexOfWorld = TheGameModes.global_nIndexOfLevel = 0;
        Player.Instance.m_nBestScore = 0;
        Engine.Open(sScene);
    }

    // What was printed since the last run, the commands' output last.
    protected string Run(params string[] arrayCommands)
    {
        foreach (string sCommand in arrayCommands)
            Engine.Command(sCommand);
        string sOut = m_pOut.ToString();
        m_pOut.GetStringBuilder().Clear();
        Assert.DoesNotContain("Exception", sOut);
        return sOut;
    }

    protected string Show() => Run("show");

    // From the start to the menu.
    protected void OpenMenu()
    {
        Open();
        Run("wait 5.1");
    }

    // From the menu into a level of the mode, 0 Classic, 1 Arcade, 2 test levels.
    protected void OpenLevel(int nMode)
    {
        OpenMenu();
        Run(nMode == 0 ? "click BtnClassic" : "click BtnArcade");
        TheGameModes.s_nGameMode = nMode;
        Run(nMode == 0 ? "wait 0.5" : "click BtnPlay", "wait 0.5");
        Assert.Contains("Scene: MainScene", Show());
    }
}
