/*
 * These tests drive the game through the GameTest harness and judge each rule only by what it
 * leaves behind: sprite names, displayed text, lines in Output, and state read from DMDataManager.
 * Most of them open the home screen first and then act through the singletons' Instance members.
 * Billing answers are queued with Billing.AnswerNext before the call that consumes them. Timed
 * checks read Time.time as the harness advances it.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : GameTest {
    [Fact]
    public void RankBadgesFollowTheirInclusiveBounds() {
        StartHome();
        // Ranks sit on the edges of each badge range, so the table pins inclusive bounds. For
        // example, 4 and 10 both give "10" and 11 gives "20". Past 300, rank 301 falls through to
        // "Default".
        var bounds = new (int rank, string badge)[] {
            (0, "1"), (1, "1"), (2, "2"), (3, "3"), (4, "10"), (10, "10"), (11, "20"), (30, "30"),
            (31, "100"), (101, "200"), (300, "300"), (301, "Default")
        };
        foreach ((int rank, string badge) in bounds) {
            Assert.Equal("Rank " + badge, DMUIRankingPanel.Instance.GetRankSprite(rank).name);
        }
    }

    [Fact]
    public void ScoresShowPlainBelowOneThousandAndWithCommasFrom() {
        StartHome();
        // The same digit-grouping rule is checked on each score container and on the rank number:
        // 999 shows plain, while 1000 and above get a comma every three digits.
        DMUIPlayScoreContainer.Instance.SetScore(999);
        Assert.Equal("999", ScoreText(DMUIPlayScoreContainer.Instance));
        DMUIPlayScoreContainer.Instance.SetScore(1234567);
        Assert.Equal("1,234,567", ScoreText(DMUIPlayScoreContainer.Instance));
        DMUIHomeBestScoreContainer.Instance.SetScore(1000);
        Assert.Equal("1,000", ScoreText(DMUIHomeBestScoreContainer.Instance));
        DMUIHomeCurrScoreContainer.Instance.SetScore(999);
        Assert.Equal("999", ScoreText(DMUIHomeCurrScoreContainer.Instance));
        DMUIHomeRankContainer.Instance.UpdateRanking(12345);
        Assert.Equal("12,345", DMUIHomeRankContainer.Instance.transform.Find("Number").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void NoInterstitialWithinTheFirstTwoMinutesWhateverTheRounds() {
        StartHome();
        // Playing four rounds and then asserting that time is still under 120 s shows that the
        // missing interstitial line comes from the time limit, not from too few rounds.
        for (int i = 0; i < 4; i++) PlayRound();
        Assert.True(Time.time < 120f);
        Assert.DoesNotContain("ad: interstitial shown", Output);
    }

    /// <summary>
    /// Letting go once the strike starts makes it miss and the snake retreat; a press during the
    /// retreat strikes at once; each wind-up is 0.05 s shorter, from 0.5 down to 0.
    /// </summary>
    [Fact]
    public void DodgedStrikesRetreatAndEachWindUpIsShorter() {
        StartHome();
        Press();
        RunUntil(() => Mode == DMGameMode.Play);
        RunUntil(() => SpriteOf("Head") == "Snake Attack");
        for (int strike = 0; strike < 12; strike++) {
            Assert.Equal("Snake Attack", SpriteOf("Head"));
            Transform snake = Find("Snake Container").transform;
            Vector3 start = snake.localPosition;
            float windUpStart = Time.time;
            // The snake container leaving its start position marks the end of the wind-up.
            RunUntil(() => snake.localPosition.x != start.x || snake.localPosition.y != start.y, 1f);
            // With strike 0 this gives 0.5 s and with strike 3 it gives 0.35 s. Max clamps strike
            // 10 and strike 11 at 0, and the 0.045 s margin absorbs frame steps.
            float expected = System.MathF.Max(0f, 0.5f - 0.05f * strike);
            Assert.InRange(Time.time - windUpStart, expected, expected + 0.045f);
            // Letting go after the strike began makes it miss. The idle sprite and the later x
            // move mark the retreat, and Play mode must survive it.
            Release();
            RunUntil(() => SpriteOf("Head").StartsWith("Snake Idle"), 1f);
            Vector3 struck = snake.localPosition;
            RunUntil(() => snake.localPosition.x != struck.x, 1f);
            Assert.Equal(DMGameMode.Play, Mode);
            // Pressing during the retreat must strike at once, which the next pass checks through
            // the attack sprite.
            Press();
        }
    }

    [Fact]
    public void SoundButtonTurnsOnOnlyFromExactlyZero() {
        // 0.5 is not exactly zero, so the button still reads "Sound Off" and a click turns sound
        // off, setting the volume to 0.
        DMDataManager.Instance.SetSoundVolume(0.5f);
        StartHome();
        Get<DMUIHomeSettingsBtn>("Settings Btn").OnClick();
        // Running 0.4 s gives the settings panel time to open before its button is read.
        Engine.Run(0.4f);
        Assert.Equal("Sound Off", SpriteOf("Sound Btn"));
        Get<DMUISettingsSoundBtn>("Sound Btn").OnClick();
        Assert.Equal(0f, DMDataManager.Instance.soundVolume);
    }

    [Fact]
    public void PurchaseAnswersOtherThanAVerifiedPurchaseFail() {
        StartHome();
        // An empty product list makes the next buy fail at initialisation.
        NPBinding.Billing.RequestForBillingProducts(new BillingProduct[0]);
        DMIAPManager.Instance.BuyNoADs();
        Assert.Contains("alert: Failed to initialize the purchase.", Output);
        NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
        Billing.AnswerNext(new BillingTransaction {
            ProductIdentifier = "snakeonaplane.noads",
            TransactionState = eBillingTransactionState.PURCHASED,
            VerificationState = eBillingTransactionVerificationState.FAILED
        });
        DMIAPManager.Instance.BuyNoADs();
        Billing.AnswerNext(new BillingTransaction { ProductIdentifier = "snakeonaplane.noads", TransactionState = eBillingTransactionState.RESTORED });
        DMIAPManager.Instance.BuyNoADs();
        // Splitting on the alert gives 3 pieces, meaning exactly two "Purchase Failed" alerts: one
        // for the failed verification and one for the restored answer.
        Assert.Equal(3, Output.Split("alert: Purchase Failed").Length);
        Assert.False(DMDataManager.Instance.HasBuyIAPNOADS());
    }

    [Fact]
    public void RestoreGrantsOnlyTheRestoredNoAdsProduct() {
        StartHome();
        // Neither answer is a restored "snakeonaplane.noads", so this restore must grant nothing.
        Billing.AnswerNext(
            new BillingTransaction { ProductIdentifier = "other.product", TransactionState = eBillingTransactionState.RESTORED },
            new BillingTransaction { ProductIdentifier = "snakeonaplane.noads", TransactionState = eBillingTransactionState.PURCHASED });
        DMIAPManager.Instance.RestorePurchases();
        Assert.False(DMDataManager.Instance.HasBuyIAPNOADS());
        Billing.AnswerNext(new BillingTransaction { ProductIdentifier = "snakeonaplane.noads", TransactionState = eBillingTransactionState.RESTORED });
        DMIAPManager.Instance.RestorePurchases();
        Assert.True(DMDataManager.Instance.HasBuyIAPNOADS());
        // Once no-ads is granted, no banner manager instance remains.
        Assert.True(DMADBannerManager.Instance == null);
    }

    [Fact]
    public void SetBestScoreTakesOnlyAStrictlyHigherScore() {
        DMDataManager.Instance.SetBestScore(2000);
        // The lower score leaves the stored 2000 in place.
        DMDataManager.Instance.SetBestScore(1500);
        Assert.Equal(2000, DMDataManager.Instance.GetBestScore());
    }
}
