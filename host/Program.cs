// The example host: it does Unity's part and no more. It loads the game's scene, runs its frames and
// hands typed input to the game, one command a line (see README.md). PlayerPrefs are kept in
// playerprefs.txt in the working folder, or at the path given as the first argument.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The first argument, when given, replaces the default prefs path, and it is set before
// Engine.Load builds and starts the scene.
if (args.Length > 0) Engine.PrefsPath = args[0];
Engine.Load(DMScene.Build);

string line;
// The loop stops at the end of input or once Engine.QuitRequested is set, and Engine.Quit below
// runs either way.
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
    // With a count of 2, the first word is the command and the rest of the line stays whole as its
    // argument, so "click Settings Btn" gives the argument "Settings Btn".
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // A command given no argument gets "", so a bare "wait" fails to parse and prints its usage
    // line.
    string arg = words.Length > 1 ? words[1] : "";
    switch (words[0]) {
        case "wait":
            // The invariant culture makes "0.5" mean half a second whatever the system locale is.
            if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
            else Console.WriteLine("wait takes a number of seconds");
            break;
        case "press":
        case "release":
        case "exit":
            // The splash, the screen blocker and the settings and ranking panels cover the touch widget.
            if (Covered("Splash Panel", "Screen Block Btn", "Settings Panel", "Ranking Panel")) break;
            DMUITouchWidget widget = DMUITouchWidget.Instance;
            if (words[0] == "press") widget.OnPointerDown(new PointerEventData());
            else if (words[0] == "release") widget.OnPointerUp(new PointerEventData());
            else widget.OnPointerExit(new PointerEventData());
            break;
        case "click":
            // Only the splash and the screen blocker stop clicks, so buttons on the settings and
            // ranking panels still work.
            if (Covered("Splash Panel", "Screen Block Btn")) break;
            // This finds the first script on the named object that has a method called OnClick and
            // invokes it by reflection with no arguments; if no object has that name, the result
            // is null.
            MonoBehaviour button = GameObject.Find(arg)?.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod("OnClick") != null);
            if (button == null) Console.WriteLine("no active button named " + arg);
            else button.GetType().GetMethod("OnClick").Invoke(button, null);
            break;
        case "escape":
            Engine.KeyUp(KeyCode.Escape);
            // One frame runs straight after the key-up, so the key is handled before the next
            // command is read.
            Engine.Frame();
            break;
        case "close-ad":
            if (!Heyzap.HZInterstitialAd.Close()) Console.WriteLine("no interstitial is shown");
            break;
        case "pause":
        case "resume":
            Engine.Pause(words[0] == "pause");
            break;
        case "look":
            foreach (GameObject root in Engine.Roots) Look(root.transform, 0, root.name == "World");
            break;
        case "quit":
            Application.Quit();
            break;
        default:
            Console.WriteLine("unknown command: " + words[0]);
            break;
    }
}
Engine.Quit();

static bool Covered(params string[] names) {
    // Names are tried in the order given and the first one found is reported, so if the splash and
    // the settings panel are both present, "Splash Panel" is named.
    GameObject cover = names.Select(GameObject.Find).FirstOrDefault(go => go != null);
    if (cover != null) Console.WriteLine("input blocked by " + cover.name);
    return cover != null;
}

static void Look(Transform t, int depth, bool world) {
    GameObject go = t.gameObject;
    // Returning here skips the inactive object and its whole subtree, including children that are
    // active themselves.
    if (!go.activeSelf) return;
    string shown = go.name;
    if (go.GetComponent<Text>() is Text text) shown += " text=\"" + text.text + "\"";
    // The "0.##" format prints 1 as "1", 0.5 as "0.5" and 0.333 as "0.33".
    if (go.GetComponent<Image>() is Image image) shown += " sprite=" + (image.sprite?.name ?? "none") + " alpha=" + image.color.a.ToString("0.##", CultureInfo.InvariantCulture);
    if (go.GetComponent<SpriteRenderer>() is SpriteRenderer renderer) shown += " sprite=" + (renderer.sprite?.name ?? "none");
    if (go.GetComponent<CanvasGroup>() is CanvasGroup group) shown += " alpha=" + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
    if (world) shown += " pos=" + t.localPosition;
    // The scale is printed only when x or y is not 1; z is not checked.
    if (t.localScale.x != 1f || t.localScale.y != 1f) shown += " scale=" + t.localScale;
    Console.WriteLine(new string(' ', 2 * depth) + shown);
    for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i), depth + 1, world);
}
