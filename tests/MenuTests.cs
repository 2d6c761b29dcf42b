/*
 * Drives the Menu scene, and DressUp where scene changes are checked, through clicks, waits and
 * calls. It checks sounds, saved settings, panel states, the loading fade and opened links.
 * PlayerPrefs set before Load stand for a saved state that the scene reads at start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuFindsItsManagersAndPlaysMusicWithTheSavedMute()
    {
        // A stored 1 is expected to mean muted, so the music starts marked "(muted)".
        PlayerPrefs.SetInt("settings_music", 1);
        Load("Menu");
        Assert.NotNull(GameManager.Instance.SceneLoadingManager);
        Assert.NotNull(GameManager.Instance.LoadingScreenManager);
        Assert.Contains("[sound] Music plays menu_music (muted)", Printed());
    }

    [Fact]
    public void MusicSwapsOnlyANewClipAndFadesOutOverOneSecond()
    {
        Load("Menu");
        Printed();
        Do("call AudioManager PlayMusic Background", "call AudioManager PlayMusic Ambient");
        // The expected lines map Background to menu_music and Ambient to forest_ambience, with the
        // old clip stopped before the new one plays.
        Assert.Equal(new[] { "[sound] Music plays menu_music", "[sound] Music stops menu_music", "[sound] Music plays forest_ambience" }, Printed());
        Do("call AudioManager StopMusic true", "wait 0.5");
        // Halfway through the one-second fade the volume should be near 0.5. By 1.1 seconds the
        // clip has stopped and the volume is back at 1.
        Assert.InRange(Source("Music").volume, 0.4f, 0.6f);
        Do("wait 0.6");
        Assert.Equal(new[] { "[sound] Music stops forest_ambience" }, Printed());
        Assert.Equal(1, Source("Music").volume);
    }

    [Fact]
    public void EmptyClipListOnlyWarnsAndAnUnknownSoundNameThrows()
    {
        Load("Menu");
        Printed();
        Do("call AudioManager StartPlaySFX LightsTap");
        // The warning text is matched letter for letter.
        Assert.Equal(new[] { "[warning] LightsTap list is emptry." }, Printed());
        Assert.Throws<ArgumentException>(() => Do("call AudioManager GetSoundFromString Thunder"));
    }

    [Fact]
    public void SoundToggleClicksMutesSavesAndUnmutes()
    {
        Load("Menu");
        Do("click Settings", "wait 0.5");
        Printed();
        Do("click Sound");
        Assert.Equal(new[] { "[sound] OneShot plays click once" }, Printed());
        Assert.True(Source("SFX").mute && Source("OneShot").mute);
        Assert.Equal(1, PlayerPrefs.GetInt("settings_sound"));
        // IS_LEFT set on the toggle shows the muted state, and settings_sound 1 stores it.
        Assert.True(Scenes.Buttons["Sound"].GetComponent<Animator>().GetBool("IS_LEFT"));
        Do("click Sound");
        Assert.False(Source("SFX").mute || Source("OneShot").mute);
        Assert.Equal(0, PlayerPrefs.GetInt("settings_sound"));
    }

    [Fact]
    public void SavedMutedSoundIsShownOnTheToggleAtStart()
    {
        PlayerPrefs.SetInt("settings_sound", 1);
        Load("Menu");
        Assert.True(Source("OneShot").mute);
        Assert.True(Scenes.Buttons["Sound"].GetComponent<Animator>().GetBool("IS_LEFT"));
    }

    [Fact]
    public void HiddenPanelGoesInactiveOnceItsClosingStateHasPlayed()
    {
        Load("Menu");
        Assert.True(Parent("Link").activeSelf);
        var panel = Parent("Sound");
        Do("click Settings", "wait 0.5");
        // After 0.5 seconds the settings panel is shown, with SHOW set on the frame's first
        // animator.
        Assert.True(panel.activeSelf && Find<GUIFrame>().animators[0].GetBool("SHOW"));
        Do("click Settings", "wait 0.2");
        // After hiding, the panel stays active for the closing state's length: still active at 0.2
        // seconds, inactive by 0.4.
        Assert.True(panel.activeSelf);
        Do("wait 0.2");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void PanelShownAgainWhileClosingStaysActive()
    {
        Load("Menu");
        // Showing the panel again 0.1 seconds into closing must cancel its pending deactivation.
        Do("click Settings", "wait 0.5", "click Settings", "wait 0.1", "click Settings", "wait 1");
        Assert.True(Parent("Sound").activeSelf);
    }

    [Fact]
    public void PlayFadesInLoadsDressUpThenFadesOutAndHomeGoesBack()
    {
        Load("Menu");
        Do("call AudioManager StartPlaySFX ButtonClick");
        var image = GameManager.Instance.LoadingScreenManager.GetComponentInChildren<Image>(true);
        Do("click Play", "wait 0.3");
        // Three tenths of a second into the fade, the loading image's alpha is part way. DressUp
        // loads by 0.6 seconds, and alpha is 0 by 1.2.
        Assert.InRange(image.color.a, 0.3f, 0.9f);
        // Clicking Play is expected to stop the click SFX started just before.
        Assert.Contains("[sound] SFX stops click", Printed());
        Do("wait 0.3");
        Assert.Contains("[scene] DressUp", Printed());
        Do("wait 0.6");
        Assert.Equal(0, GameManager.Instance.LoadingScreenManager.GetComponentInChildren<Image>(true).color.a);
        Do("click Home", "wait 1");
        Assert.Contains("[scene] Menu", Printed());
    }

    [Fact]
    public void SceneButtonWithoutASceneOnlyWarns()
    {
        Load("DressUp");
        // An empty scene name must give a warning naming the button and no scene load.
        Scenes.Buttons["Home"].GetComponent<SceneLoadingButtonController>().sceneToLoad = "";
        Do("click Home", "wait 1");
        var printed = Printed();
        Assert.Contains("[warning] Scene name is empty in Home", printed);
        Assert.DoesNotContain("[scene] Menu", printed);
    }

    [Fact]
    public void InfoPagesSwapATenthOfASecondAfterTheClick()
    {
        Load("Menu");
        GameObject page1 = Parent("Next"), page2 = Parent("Back");
        // The page swap is due 0.1 seconds after the click: at 0.06 seconds nothing has changed,
        // and at 0.12 page 2 shows.
        Do("click Next", "wait 0.06");
        Assert.True(page1.activeSelf && !page2.activeSelf);
        Do("wait 0.06");
        Assert.True(page2.activeSelf && !page1.activeSelf);
    }

    [Fact]
    public void LinkOpensTheCurrentLanguagesUrlForThePlatformAndNothingForAnEmptyOne()
    {
        Load("Menu");
        Do("click Link");
        Assert.Contains("[url] https://example.com/de/privacy", Printed());
        // An unknown key must open nothing. On iPhone the other key is used, and it gives the same
        // address here.
        Find<OpenURLPlatformBased>().urlLocaKeyAndroid = "url_unknown";
        Do("click Link");
        Assert.DoesNotContain(Printed(), line => line.StartsWith("[url]"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Do("click Link");
        Assert.Contains("[url] https://example.com/de/privacy", Printed());
    }
}
