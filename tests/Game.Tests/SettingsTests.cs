/*
 * Checks the settings menu, the back key and focus loss by following the stack of loaded popups,
 * whose last entry is the top. The back key closes the top popup, opens the exit popup from the
 * menu and pauses a live game. Losing focus pauses only during a game.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void SettingsToggleSoundEffectsAndFrameRateAndSaveThem()
    {
        Host.Click("Menu_Settings");
        // Settings entries start 800 to the left and slide in to 0 within a second.
        Assert.Equal(-800f, UI.Setting_Menu[0].transform.localPosition.x);
        Assert.Equal("Sound On", Get<UILabel>("txt_SoundStatus").text);
        Assert.Equal("High (60 FPS)", Get<UILabel>("txt_Resolution").text);
        Host.Wait(1);
        Assert.All(UI.Setting_Menu, entry => Assert.Equal(0f, entry.transform.localPosition.x));

        Host.Click("btn_Sound");
        Assert.Equal("False", PlayerPrefs.GetString("SoundOnOff", ""));
        Assert.Equal("Sound Off", Get<UILabel>("txt_SoundStatus").text);
        // Sound off disables the sound source and stops the engine's music; sound on starts it
        // again.
        Assert.False(Global.soundAudio.enabled);
        Assert.False(Get<AudioSource>("GameEngine").isPlaying);
        Host.Click("btn_Sound");
        Assert.Equal("True", PlayerPrefs.GetString("SoundOnOff", ""));
        Assert.True(Get<AudioSource>("GameEngine").isPlaying);

        Host.Click("btn_VisualEffect");
        Assert.Equal("False", PlayerPrefs.GetString("VisualEffect", ""));
        Assert.Equal("Effects Off", Get<UILabel>("txt_VisualEffect").text);

        // Low quality saves mode 1, caps frames at 30 and cuts colour spreads to one.
        Host.Click("btn_Resolution");
        Assert.Equal(1, PlayerPrefs.GetInt("ResolutionMode", 0));
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal("Low (30 FPS)", Get<UILabel>("txt_Resolution").text);
        Assert.Equal(1, Engine.ColorSpreadEA);
    }

    [Fact]
    public void TheBackKeyClosesPopupsStepsBackAndPausesAGame()
    {
        Host.Key("Escape");
        Assert.Equal("ExitPopup", Top);
        Host.Key("Escape");
        Assert.Equal("MainUI", Top);
        Host.Click("Menu_Settings");
        Host.Wait(0.1f);
        Host.Click("btn_Language");
        Assert.Equal("Language", Top);
        // Escape closes the language popup; the credit screen's back button returns to Settings
        // with MainUI below it.
        Host.Key("Escape");
        Host.Click("btn_Credit");
        Host.Wait(0.1f);
        Host.Click("btn_Back_Credit");
        Assert.Equal(new[] { "MainUI", "Settings" }, UIManager.loadedObjects.Select(o => o.name));
        Host.Key("Escape");
        Assert.Equal("MainUI", Top);
        Assert.True(UI.MainUI.activeSelf);

        // Next mode shifts the clip offset at once and slides the panel to -1000 over a second;
        // previous brings it back to 0.
        Host.Click("btn_NextMode");
        Assert.Equal(1000f, UI.ModeSelect.GetComponent<UIPanel>().clipOffset.x);
        Host.Wait(1);
        Assert.Equal(-1000f, UI.ModeSelect.transform.localPosition.x);
        Host.Click("btn_PrevMode");
        Host.Wait(1);
        Assert.Equal(0f, UI.ModeSelect.transform.localPosition.x);

        Host.Key("Escape");
        Host.Click("btn_ExitYes");
        Assert.Contains("application: quit", Log.Lines);

        Host.Click("btn_ExitNo");
        Host.Click("btn_4Color");
        Host.Wait(1);
        // In a game, the back key pauses with time stopped; a second press resumes and empties the
        // stack.
        Host.Key("Escape");
        Assert.Equal("PausePopup", Top);
        Assert.Equal(0f, Time.timeScale);
        Host.Key("Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(UIManager.loadedObjects);
    }

    [Fact]
    public void HoldingTheBackKeyActsOnce()
    {
        // Escape held across frames opens the exit popup once rather than toggling it.
        Input.Held.Add(KeyCode.Escape);
        Host.Wait(0.1f);
        Input.Held.Clear();
        Host.Wait(0.1f);
        Assert.Equal(new[] { "MainUI", "ExitPopup" }, UIManager.loadedObjects.Select(o => o.name));
    }

    [Fact]
    public void LosingTheFocusPausesALiveGameOnly()
    {
        // On the menu, losing focus changes nothing.
        Host.Focus(false);
        Assert.Equal("MainUI", Top);
        Host.Click("btn_4Color");
        Host.Wait(1);
        Host.Focus(false);
        Assert.Equal("PausePopup", Top);
        Assert.Equal(0f, Time.timeScale);
        // A second focus loss while paused does not stack another pause popup.
        Host.Focus(false);
        Assert.Single(UIManager.loadedObjects);
        Host.Click("btn_Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(UIManager.loadedObjects);
    }
}
