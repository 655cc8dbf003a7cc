/*
 * Builds the whole scene in code: it sets the app identifier and one billing product, then creates
 * three trees, for the Game Manager, the World and the UI. Scripts later find objects by name,
 * through transform.Find under their own object and through GameObject.Find from the host, so the
 * names here must match those strings exactly. Names that the host reaches with GameObject.Find
 * are unique, while names looked up under a parent, such as "Score", can repeat. Every sprite and
 * clip is a blank object carrying only a name, so "look" shows which asset is set. Add, Panel and
 * Blank are the small builders that all three trees use.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// The game's scene, built in code as the Unity scene would hold it: the objects and components that
/// the scripts look up, with blank named placeholder sprites and clips, and the project's settings
/// that the Unity editor would hold. Load it with Engine.Load(DMScene.Build).
/// </summary>
public static class DMScene {
    public static void Build() {
        Application.identifier = DMGameManager.ThisAppBundleID;
        // This is the only billing product listed, and its price is given as a ready localized
        // string.
        NPSettings.Billing.Products = new BillingProduct[] {
            new BillingProduct { ProductIdentifier = "snakeonaplane.noads", Name = "No ADs", LocalizedPrice = "$0.99" }
        };

        // DMDataManager wakes before DMGameManager, whose Create reads the data.
        GameObject gameManager = new GameObject("Game Manager");
        gameManager.AddComponent<DMDataManager>();
        // DMSoundManager.Create reads DMDataManager.Instance.soundVolume and hands bgmClip to a
        // new AudioSource, so the clips are set here and DMDataManager is added first.
        DMSoundManager sound = gameManager.AddComponent<DMSoundManager>();
        sound.bgmClip = Blank<AudioClip>("BGM");
        sound.uiClickNormalClip = Blank<AudioClip>("UI Click Normal");
        sound.homeToPlayClip = Blank<AudioClip>("Home To Play");
        sound.playToHomeClip = Blank<AudioClip>("Play To Home");
        sound.kissClip = Blank<AudioClip>("Kiss");
        gameManager.AddComponent<DMIAPManager>();
        gameManager.AddComponent<DMManagerGameService>();
        gameManager.AddComponent<DMGameManager>();

        BuildWorld();
        BuildUI();
    }

    private static void BuildWorld() {
        // The host's "look" command prints positions only in the tree whose root has this name.
        GameObject world = Add(null, "World");
        world.AddComponent<DMTDContainer>();

        GameObject home = Add(world, "Home Container");
        home.AddComponent<DMTDHomeContainer>();
        // DMTDHomeContainer scales this object's x from 0 to 1 as the long press goes on.
        Add(home, "Progress").AddComponent<SpriteRenderer>().sprite = Blank<Sprite>("Progress Bar");

        GameObject play = Add(world, "Play Container");
        play.AddComponent<DMTDPlayContainer>();
        GameObject snake = Add(play, "Snake Container");
        snake.AddComponent<DMTDPlaySnakeContainer>();
        GameObject head = Add(snake, "Head");
        // DMTDPlaySnakeHead and the other sprite scripts read their SpriteRenderer, so each one is
        // added before its script.
        head.AddComponent<SpriteRenderer>();
        DMTDPlaySnakeHead snakeHead = head.AddComponent<DMTDPlaySnakeHead>();
        snakeHead.arrIdleSprite = new Sprite[] { Blank<Sprite>("Snake Idle 1"), Blank<Sprite>("Snake Idle 2") };
        snakeHead.attackSprite = Blank<Sprite>("Snake Attack");
        snakeHead.kissSprite = Blank<Sprite>("Snake Kiss");
        GameObject body = Add(snake, "Body");
        body.AddComponent<SpriteRenderer>();
        // EnuChangeSprite cycles through these two sprites, one every 0.1 seconds.
        body.AddComponent<DMTDPlaySnakeBody>().arrSprite = new Sprite[] { Blank<Sprite>("Snake Body 1"), Blank<Sprite>("Snake Body 2") };

        GameObject player = Add(play, "Player");
        player.AddComponent<SpriteRenderer>();
        DMTDPlayPlayer playPlayer = player.AddComponent<DMTDPlayPlayer>();
        playPlayer.standSprite = Blank<Sprite>("Player Stand");
        playPlayer.sitSprite = Blank<Sprite>("Player Sit");
        playPlayer.defeatSprite = Blank<Sprite>("Player Defeat");
    }

    // Later siblings are drawn over earlier ones.
    private static void BuildUI() {
        GameObject ui = Add(null, "UI");
        ui.AddComponent<DMUIContainer>();

        // The touch widget is the first UI child, so every later panel is drawn over it.
        Add(ui, "Touch Widget").AddComponent<DMUITouchWidget>();

        GameObject homePanel = Panel<DMUIHomePanel>(ui, "Home Panel");
        GameObject menu = Add(homePanel, "Menu Container");
        menu.AddComponent<DMUIHomeMenuContainer>();
        Add(menu, "Settings Btn").AddComponent<DMUIHomeSettingsBtn>();
        Add(menu, "Rate Us Btn").AddComponent<DMUIHomeRateUsBtn>();
        Add(menu, "Achievement Btn").AddComponent<DMUIHomeAchievementBtn>();
        Add(menu, "Leaderboard Btn").AddComponent<DMUIHomeLeaderboardBtn>();
        Add(menu, "Share Btn").AddComponent<DMUIHomeShareBtn>();
        Add(menu, "ZALNOVEX Btn").AddComponent<DMUIHomeZALNOVEXBtn>();
        // These three buttons share one script and differ only in appType.
        Add(menu, "Brain Score Btn").AddComponent<DMUIOurAppBtn>().appType = DMOurAppType.BrainScore;
        Add(menu, "Prison Break Btn").AddComponent<DMUIOurAppBtn>().appType = DMOurAppType.PrisonBreak;
        Add(menu, "Snake Plane Btn").AddComponent<DMUIOurAppBtn>().appType = DMOurAppType.SnakePlane;

        GameObject homeScore = Add(homePanel, "Score Container");
        homeScore.AddComponent<DMUIHomeScoreContainer>();
        GameObject rank = Add(homeScore, "Rank Container");
        rank.AddComponent<DMUIHomeRankContainer>();
        // DMUIHomeRankContainer.Create finds "Number" and "List Btn" by these names.
        Add(rank, "Number").AddComponent<Text>();
        GameObject listBtn = Add(rank, "List Btn");
        listBtn.AddComponent<DMUIRankingListBtn>();
        Add(listBtn, "Icon").AddComponent<Image>();
        GameObject best = Add(homeScore, "Best Container");
        best.AddComponent<DMUIHomeBestScoreContainer>();
        // The best and current score containers each find their own child "Score", so the name can
        // repeat safely.
        Add(best, "Score").AddComponent<Text>();
        GameObject curr = Add(homeScore, "Curr Container");
        curr.AddComponent<DMUIHomeCurrScoreContainer>();
        Add(curr, "Score").AddComponent<Text>();

        GameObject playPanel = Panel<DMUIPlayPanel>(ui, "Play Panel");
        GameObject playScore = Add(playPanel, "Score Container");
        playScore.AddComponent<DMUIPlayScoreContainer>();
        Add(playScore, "Score").AddComponent<Text>();

        GameObject settings = Panel<DMUISettingsPanel>(ui, "Settings Panel");
        GameObject soundBtn = Add(settings, "Sound Btn");
        soundBtn.AddComponent<Image>();
        DMUISettingsSoundBtn settingsSoundBtn = soundBtn.AddComponent<DMUISettingsSoundBtn>();
        settingsSoundBtn.onSprite = Blank<Sprite>("Sound On");
        settingsSoundBtn.offSprite = Blank<Sprite>("Sound Off");
        Add(settings, "No ADs Title").AddComponent<Text>().text = "No ADs";
        Add(settings, "No ADs Btn").AddComponent<DMUISettingsNoADsBtn>();
        Add(settings, "Restore Title").AddComponent<Text>().text = "Restore Purchases";
        Add(settings, "Restore Btn").AddComponent<DMUISettingsRestorePurchasesBtn>();
        // The two back buttons have different names because the host's click command finds a
        // button by name over the whole scene.
        Add(settings, "Settings Back Btn").AddComponent<DMUISettingsBackBtn>();

        GameObject ranking = Panel<DMUIRankingPanel>(ui, "Ranking Panel");
        GameObject content = Add(Add(Add(ranking, "Scroll View"), "Viewport"), "Content");
        // There are ten items, one for each rank badge, and their sprites are named "Rank 1"
        // through "Rank Default".
        foreach (string item in new string[] { "1", "2", "3", "10", "20", "30", "100", "200", "300", "Default" }) {
            Add(Add(content, "Item " + item), "Icon").AddComponent<Image>().sprite = Blank<Sprite>("Rank " + item);
        }
        Add(ranking, "Ranking Back Btn").AddComponent<DMUIRankingBackBtn>();

        // The splash and the screen blocker are the last UI children, so they are drawn over
        // everything, and the host blocks input while either is found.
        GameObject splash = Add(ui, "Splash Panel");
        splash.AddComponent<Image>();
        splash.AddComponent<DMUISplashPanel>();
        Add(splash, "Logo").AddComponent<Image>().sprite = Blank<Sprite>("Logo");

        GameObject screenBlock = Add(ui, "Screen Block Btn");
        screenBlock.AddComponent<Image>();
        screenBlock.AddComponent<DMUIScreenBlockBtn>();
    }

    /// <summary>
    /// Every panel gets a CanvasGroup, whose alpha "look" prints.
    /// </summary>
    private static GameObject Panel<T>(GameObject parent, string name) where T : MonoBehaviour, new() {
        GameObject panel = Add(parent, name);
        panel.AddComponent<CanvasGroup>();
        panel.AddComponent<T>();
        return panel;
    }

    private static GameObject Add(GameObject parent, string name) {
        GameObject go = new GameObject(name);
        // A null parent makes the new object a root.
        go.transform.parent = parent == null ? null : parent.transform;
        return go;
    }

    /// <summary>
    /// This makes an empty asset of type T whose only content is its name.
    /// </summary>
    private static T Blank<T>(string name) where T : Object, new() {
        return new T { name = name };
    }
}
