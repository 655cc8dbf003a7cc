using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from its own empty prefs file, with what the game prints kept in
/// Output, and drives it as the host does: frames, pointer events, clicks by OnClick and keys.
/// </summary>
public abstract class GameTest : IDisposable {
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest() {
        Console.SetOut(output);
        Engine.Unload();
        Engine.PrefsPath = Path.GetTempFileName();
        File.Delete(Engine.PrefsPath);
        Engine.Load(DMScene.Build);
    }

    public void Dispose() {
        Engine.Unload();
        File.Delete(Engine.PrefsPath);
        Console.SetOut(console);
    }

    protected string Output => output.ToString();

    protected static DMGameMode Mode => DMGameManager.Instance.currGameMode;

    // Quits and starts again with the same prefs file, which may be edited in between.
    protected static void Restart(Action betweenStarts = null) {
        Engine.Quit();
        betweenStarts?.Invoke();
        Engine.Unload();
        Engine.Load(DMScene.Build);
    }

    protected static void StartHome() {
        Engine.Run(5f);
        Assert.Equal(DMGameMode.Home, Mode);
    }

    protected static void Press() => DMUITouchWidget.Instance.OnPointerDown(new PointerEventData());

    protected static void Release() => DMUITouchWidget.Instance.OnPointerUp(new PointerEventData());

    protected static void RunUntil(Func<bool> done, float maxSeconds = 120f) {
        for (float t = 0f; !done(); t += Time.deltaTime) {
            Assert.True(t < maxSeconds, "timed out");
            Engine.Frame();
        }
    }

    // Holds from home until the snake's strike lands and the game is back home.
    protected static void PlayRound() {
        Press();
        RunUntil(() => Mode == DMGameMode.Play);
        RunUntil(() => Mode == DMGameMode.Home);
        Release();
        Engine.Run(1f);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string ScoreText(Component container) => container.transform.Find("Score").GetComponent<Text>().text;

    protected static string SpriteOf(string name) =>
        (Get<SpriteRenderer>(name)?.sprite ?? Get<Image>(name).sprite).name;
}
