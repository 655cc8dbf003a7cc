using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// One test for each job of ../shared/jobs.md.
public class JobTests : GameTest {
    /// <summary>
    /// The banner line must come right after ads start and before any sound. The splash turns the
    /// mode Home between 2.9 s and 3.2 s, and the splash panel lingers about 1 s more.
    /// </summary>
    [Fact]
    public void StartShowsBannerPlaysBgmAndRunsTheSplashIntoHome() {
        Assert.StartsWith("ads: started" + System.Environment.NewLine + "ad: banner shown at the bottom", Output);
        Assert.Contains("sound: BGM (loop) at volume 1", Output);
        // Through 2.9 s the mode is still None and the logo is still visible.
        Engine.Run(2.9f);
        Assert.Equal(DMGameMode.None, Mode);
        Assert.True(Get<UnityEngine.UI.Image>("Logo").color.a > 0f);
        Engine.Run(0.3f);
        Assert.Equal(DMGameMode.Home, Mode);
        Assert.NotNull(Find("Splash Panel"));
        // The splash panel is still there when the mode turns Home. It is gone 1.1 s later,
        // leaving the home panel.
        Engine.Run(1.1f);
        Assert.Null(Find("Splash Panel"));
        Assert.NotNull(Find("Home Panel"));
    }

    /// <summary>
    /// Holding fills the progress bar over one second. At 0.5 s its x scale is about half.
    /// </summary>
    [Fact]
    public void LongPressFillsProgressAndStartsARoundAtOneSecond() {
        StartHome();
        Press();
        Engine.Run(0.5f);
        Assert.InRange(Find("Progress").transform.localScale.x, 0.45f, 0.55f);
        // Letting go early resets the bar to 0, so the next press counts a full second again.
        Release();
        Assert.Equal(0f, Find("Progress").transform.localScale.x);
        Press();
        Engine.Run(0.9f);
        Assert.Equal(DMGameMode.Home, Mode);
        // After 0.9 s of the second press the mode is still Home. It must turn Play within the
        // next 0.15 s.
        RunUntil(() => Mode == DMGameMode.Play, 0.15f);
        Assert.Equal("0", ScoreText(DMUIPlayScoreContainer.Instance));
        Assert.Contains("sound: Home To Play", Output);
        // Within a second of play starting, the home panel is removed and the play panel is fully
        // faded in.
        Engine.Run(1f);
        Assert.Null(Find("Home Panel"));
        Assert.Equal(1f, Get<CanvasGroup>("Play Panel").alpha);
    }

    /// <summary>
    /// While seated the score grows by 20 each frame. A strike landing on a seated player ends the
    /// round, and the mode goes Home between 0.9 s and 1.1 s after the kiss.
    /// </summary>
    [Fact]
    public void SeatedWhenTheStrikeLandsLosesTheRound() {
        StartHome();
        Press();
        RunUntil(() => Mode == DMGameMode.Play);
        Engine.Run(1f);
        Assert.Equal("Player Sit", SpriteOf("Player"));
        long score = DMDataManager.Instance.GetCurrentScore();
        // Formatting with the invariant culture keeps the expected separator independent of the
        // machine's locale.
        Assert.Equal(score.ToString("0,0", System.Globalization.CultureInfo.InvariantCulture), ScoreText(DMUIPlayScoreContainer.Instance));
        Engine.Frame();
        Assert.Equal(score + 20, DMDataManager.Instance.GetCurrentScore());
        // The defeat sprite and the Kiss sound arrive together with the Snake Kiss head frame.
        RunUntil(() => SpriteOf("Head") == "Snake Kiss");
        Assert.Equal("Player Defeat", SpriteOf("Player"));
        Assert.Contains("sound: Kiss", Output);
        Engine.Run(0.9f);
        Assert.Equal(DMGameMode.Play, Mode);
        Engine.Run(0.2f);
        Assert.Equal(DMGameMode.Home, Mode);
    }

    [Fact]
    public void BackHomeKeepsTheBestShowsTheRankAndCountsPlays() {
        // The prefs start with 4 plays, so the one round here makes 5.
        Restart(() => File.WriteAllText(Engine.PrefsPath, "playcountalltime\t4\n"));
        StartHome();
        // Before any round the home panel has no current-score container.
        Assert.Null(Find("Score Container")?.GetComponent<DMUIHomeScoreContainer>());
        PlayRound();
        string best = ScoreText(DMUIHomeBestScoreContainer.Instance);
        // On a first round the best score equals the current score and is above 0.
        Assert.NotEqual("0", best);
        Assert.Equal(best, ScoreText(DMUIHomeCurrScoreContainer.Instance));
        Assert.Equal("1", Get<UnityEngine.UI.Text>("Number").text);
        Assert.Equal("Rank 1", SpriteOf("Icon"));
        // The list button pulses above scale 1 and settles back to exactly 1 within 2 s.
        Assert.True(Find("List Btn").transform.localScale.x > 1f);
        Engine.Run(2f);
        Assert.Equal(1f, Find("List Btn").transform.localScale.x);
        DMManagerGameService.Instance.ShowLeaderboardScore();
        Assert.Contains("leaderboard: YOUR_LEADERBOARD_SCORE_ID #1 " + DMDataManager.Instance.GetBestScore(), Output);
        DMManagerGameService.Instance.ShowAchievements();
        // With 5 plays the play-count achievement reports 5%.
        Assert.Contains("YOUR_ACHIEVEMENT_PLAY_COUNT_ID 5%", Output);
        Assert.Contains("YOUR_ACHIEVEMENT_SCORE_POINTS_ID", Output);
        // Quitting flushes the prefs: 4 stored plays plus this round give 5, and the rank stored
        // is 1.
        Engine.Quit();
        Assert.Equal(5, PlayerPrefs.GetInt("playcountalltime"));
        Assert.Equal(1, PlayerPrefs.GetInt("scoreRankAT"));
    }

    [Fact]
    public void InterstitialShowsAfterTwoMinutesAndThreeRoundsAndStopsBgmUntilClosed() {
        // Waiting 120 s on the home screen meets the time condition. The interstitial still waits
        // for the third round.
        StartHome();
        Engine.Run(120f);
        PlayRound();
        PlayRound();
        Assert.DoesNotContain("ad: interstitial shown", Output);
        PlayRound();
        Assert.Contains("ad: interstitial shown", Output);
        Assert.True(DMADInterstitialManager.Instance.isShown);
        Assert.Contains("sound stopped: BGM", Output);
        // Escape while the interstitial is open must not request a quit.
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.False(Engine.QuitRequested);
        // Closing returns true because an ad was open. After it closes, BGM restarting at volume 1
        // is the last output line.
        Assert.True(Heyzap.HZInterstitialAd.Close());
        Assert.False(DMADInterstitialManager.Instance.isShown);
        Assert.EndsWith("sound: BGM (loop) at volume 1" + System.Environment.NewLine, Output);
    }

    [Fact]
    public void SettingsOpenBlockedToggleSoundAndClose() {
        StartHome();
        // The screen block button exists only while the 0.4 s opening runs.
        Get<DMUIHomeSettingsBtn>("Settings Btn").OnClick();
        Assert.NotNull(Find("Screen Block Btn"));
        Engine.Run(0.4f);
        Assert.Null(Find("Screen Block Btn"));
        Assert.Equal("Sound On", SpriteOf("Sound Btn"));
        // Switching off sets 0 at once in the data, on every audio source of the Game Manager, and
        // in the prefs file.
        Get<DMUISettingsSoundBtn>("Sound Btn").OnClick();
        Assert.Equal("Sound Off", SpriteOf("Sound Btn"));
        Assert.Equal(0f, DMDataManager.Instance.soundVolume);
        Assert.All(Find("Game Manager").GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
        Assert.Contains("Sound\t0", File.ReadAllText(Engine.PrefsPath));
        Get<DMUISettingsSoundBtn>("Sound Btn").OnClick();
        Assert.Equal(1f, DMDataManager.Instance.soundVolume);
        Get<DMUISettingsBackBtn>("Settings Back Btn").OnClick();
        Engine.Run(0.4f);
        Assert.Null(Find("Settings Panel"));
    }

    [Fact]
    public void NoAdsPurchaseFailsUnpaidAndRestoreFindsNothing() {
        StartHome();
        Get<DMUIHomeSettingsBtn>("Settings Btn").OnClick();
        Engine.Run(0.4f);
        // With no billing answer queued the purchase fails, and the screen block is gone after the
        // failure alert.
        Get<DMUISettingsNoADsBtn>("No ADs Btn").OnClick();
        Assert.Contains("alert: Purchase Failed", Output);
        Assert.Null(Find("Screen Block Btn"));
        Get<DMUISettingsRestorePurchasesBtn>("Restore Btn").OnClick();
        Assert.Contains("You have not purchased any in app purchase products.", Output);
        Assert.False(DMDataManager.Instance.HasBuyIAPNOADS());
        Assert.True(DMADBannerManager.Instance != null);
    }

    [Fact]
    public void NoAdsBoughtRemovesAdsNowAndAtTheNextStart() {
        StartHome();
        float menuY = Find("Menu Container").transform.localPosition.y;
        Get<DMUIHomeSettingsBtn>("Settings Btn").OnClick();
        Engine.Run(0.4f);
        // The answer is queued before the click so that this purchase receives it.
        Billing.AnswerNext(new BillingTransaction { ProductIdentifier = "snakeonaplane.noads", TransactionState = eBillingTransactionState.PURCHASED });
        Get<DMUISettingsNoADsBtn>("No ADs Btn").OnClick();
        Assert.Null(Find("No ADs Btn"));
        Assert.Null(Find("Restore Btn"));
        // Removing ads moves the menu down by 153.59999 units. For example, a menuY of 0 becomes
        // -153.59999. The same offset holds after a restart.
        Assert.Equal(menuY - 153.59999f, Find("Menu Container").transform.localPosition.y);
        Assert.Contains("ad: banner hidden", Output);
        Assert.True(DMADBannerManager.Instance == null);
        Assert.True(DMADInterstitialManager.Instance == null);
        Restart();
        // Output holds exactly one "banner shown" line, and no banner manager exists after the
        // restart.
        Assert.Equal(1, Output.Split("ad: banner shown").Length - 1);
        Assert.True(DMADBannerManager.Instance == null);
        StartHome();
        Assert.Equal(menuY - 153.59999f, Find("Menu Container").transform.localPosition.y);
    }

    [Fact]
    public void RankingPanelOpensFromTheListButtonAndCloses() {
        StartHome();
        PlayRound();
        Get<DMUIRankingListBtn>("List Btn").OnClick();
        Engine.Run(0.4f);
        Assert.Equal(1f, Get<CanvasGroup>("Ranking Panel").alpha);
        Get<DMUIRankingBackBtn>("Ranking Back Btn").OnClick();
        // isShown turns false at once on back. The panel object is removed only after the 0.4 s
        // close.
        Assert.False(DMUIRankingPanel.Instance.isShown);
        Engine.Run(0.4f);
        Assert.Null(Find("Ranking Panel"));
    }

    [Fact]
    public void HomeLinksOpenTheirPages() {
        StartHome();
        Get<DMUIHomeRateUsBtn>("Rate Us Btn").OnClick();
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=" + DMGameManager.ThisAppBundleID, Output);
        Get<DMUIHomeAchievementBtn>("Achievement Btn").OnClick();
        Assert.Contains("achievements: ", Output);
        Get<DMUIHomeLeaderboardBtn>("Leaderboard Btn").OnClick();
        Assert.Contains("leaderboard: ", Output);
        Get<DMUIHomeZALNOVEXBtn>("ZALNOVEX Btn").OnClick();
        Assert.Contains("open URL: https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", Output);
        Get<DMUIOurAppBtn>("Prison Break Btn").OnClick();
        Assert.Contains("details?id=YOUR_PRISON_BREAK_BUNDLE_ID", Output);
        DMUIOurAppBtn other = Get<DMUIOurAppBtn>("Brain Score Btn");
        // An app type outside the list falls back to the general games page.
        other.appType = (DMOurAppType)99;
        other.OnClick();
        Assert.Contains("open URL: http://games.example/", Output);
        Get<DMUIHomeShareBtn>("Share Btn").OnClick();
        Assert.Contains("share: Download [Snake on a Plane]  | http://games.example/snakeonaplane/ | screenshot | popover at the last touch", Output);
    }

    /// <summary>
    /// Escape is ignored in play. With both panels open it closes ranking first, then settings, and
    /// only the third press quits.
    /// </summary>
    [Fact]
    public void EscapeClosesRankingThenSettingsThenQuitsAndDoesNothingInPlay() {
        StartHome();
        Press();
        RunUntil(() => Mode == DMGameMode.Play);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.False(Engine.QuitRequested);
        RunUntil(() => Mode == DMGameMode.Home);
        Release();
        DMUISettingsPanel.Instance.Show();
        DMUIRankingPanel.Instance.Show();
        Engine.Run(0.4f);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.False(DMUIRankingPanel.Instance.isShown);
        Assert.True(DMUISettingsPanel.Instance.isShown);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.False(DMUISettingsPanel.Instance.isShown);
        Assert.False(Engine.QuitRequested);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void StoredDataIsReadBackAtTheNextStart() {
        StartHome();
        PlayRound();
        long best = DMDataManager.Instance.GetBestScore();
        // A volume of 0 stored now makes the BGM start at volume 0 on the next launch.
        DMDataManager.Instance.SetSoundVolume(0f);
        Restart();
        Assert.Equal(best, DMDataManager.Instance.GetBestScore());
        Assert.Equal(1, DMDataManager.Instance.playCountAllTime);
        Assert.Equal(1, DMDataManager.Instance.GetScoreRankingAllTime());
        Assert.Contains("sound: BGM (loop) at volume 0", Output);
        StartHome();
        Assert.Equal(best.ToString("0,0", System.Globalization.CultureInfo.InvariantCulture), ScoreText(DMUIHomeBestScoreContainer.Instance));
    }

    [Fact]
    public void PauseSavesWhatIsPending() {
        PlayerPrefs.SetInt("playcountalltime", 3);
        // A pause writes prefs only while this flag is set.
        DMDataManager.Instance.needToPlayerPrefSave = true;
        Engine.Pause(true);
        Assert.Contains("playcountalltime\t3", File.ReadAllText(Engine.PrefsPath));
    }

    [Fact]
    public void EditedBestScoreIsCaughtAndTheObscuredPrefsWiped() {
        DMDataManager.Instance.SetBestScore(5000);
        Restart();
        Assert.Equal(5000, DMDataManager.Instance.GetBestScore());
        // The first restart shows an unedited best survives. Here every best_score line gets "1"
        // inserted after its tab, so the stored value no longer matches.
        Restart(() => File.WriteAllLines(Engine.PrefsPath, File.ReadAllLines(Engine.PrefsPath)
            .Select(line => line.Contains("best_score") ? line.Replace("\t", "\t1") : line)));
        Assert.Contains("Anti Cheat : OnAlterationDetected", Output);
        // Detection resets the best to 0, and the obscured keys are gone from the file after
        // quitting.
        Assert.Equal(0, DMDataManager.Instance.GetBestScore());
        Engine.Quit();
        Assert.DoesNotContain("best_score", File.ReadAllText(Engine.PrefsPath));
    }

    [Fact]
    public void ResetAllDataWipesBothStores() {
        DMDataManager.Instance.SetBestScore(5000);
        DMDataManager.Instance.SetSoundVolume(0f);
        // Both the obscured and the plain values are cleared, so the saved file is empty.
        DMDataManager.Instance.ResetAllData();
        PlayerPrefs.Save();
        Assert.Equal("", File.ReadAllText(Engine.PrefsPath));
    }
}
