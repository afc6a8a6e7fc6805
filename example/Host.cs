// The host's part, which Unity's editor and player do for the game: it loads the scenes built in
// Scenes.cs, runs frames, and turns typed commands into input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// The ground point that the mouse is kept over, with y fixed at 0. It stays null until point,
    /// click or rclick gives two numbers, and it is kept between commands so a later bare click
    /// reuses it.
    /// </summary>
    Vector3? pointed;

    /// <summary>A new game, in the menu.</summary>
    public Host()
    {
        // Register returns early once the scenes are added, so a second Host does not add them
        // again. It must run before Engine.Start, because Start loads build index 0, which is the
        // menu.
        Scenes.Register();
        Engine.Start();
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public string Run(string line)
    {
        // Anything after '#' is dropped, and the line splits on single spaces with empty entries
        // removed. For example, "move 1  0 2 # walk" gives move, 1, 0, 2, and a blank or
        // comment-only line prints nothing.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            // show and scroll take a word, not a number, as their argument. Without this
            // exception, "show Player" would fail in Number and report a wrong number.
            bool named = words[0] == "show" || words[0] == "scroll";
            // Every argument is parsed before the command runs. A FormatException from a bad
            // number and one thrown by a command for a wrong argument count both reach the same
            // catch below.
            return Command(words[0], named ? new float[0] : words.Skip(1).Select(Number).ToArray(), words);
        }
        catch (FormatException)
        {
            return $"'{line.Trim()}': a number is wrong.\n";
        }
    }

    /// <summary>
    /// The invariant culture keeps '.' as the decimal point whatever the machine's locale is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    string Command(string verb, float[] n, string[] words)
    {
        switch (verb)
        {
            case "start":
                // Only an active MenuScript counts, so this works only while the menu scene is
                // loaded.
                return Press<MenuScript>("Start", menu => menu.StartGame());
            case "restart":
                return Press<ReloadHandler>("Restart", reload => reload.Reload());
            case "move":
                // move keeps only the sign of x and y. For example, "move 5 -0.3 1" holds
                // Horizontal at 1 and Vertical at -1 for Seconds(1) frames.
                if (n.Length != 3) throw new FormatException();
                Input.SetAxis("Horizontal", Math.Sign(n[0]));
                Input.SetAxis("Vertical", Math.Sign(n[1]));
                Frames(Seconds(n[2]));
                // The axes go back to 0 after the frames, so the walk stops when the command ends.
                Input.SetAxis("Horizontal", 0);
                Input.SetAxis("Vertical", 0);
                return "";
            case "wait":
                if (n.Length != 1) throw new FormatException();
                Frames(Seconds(n[0]));
                return "";
            case "point":
                if (n.Length != 2) throw new FormatException();
                pointed = new Vector3(n[0], 0, n[1]);
                // One frame runs so that Aim moves the mouse onto the new point before the next
                // command.
                Frames(1);
                return "";
            case "click":
            case "rclick":
                if (n.Length == 2) pointed = new Vector3(n[0], 0, n[1]);
                else if (n.Length != 0) throw new FormatException();
                // The mouse is placed and one frame runs before the button goes down, so the press
                // happens over the target. One more frame runs after the press so scripts get a
                // frame in which to read it.
                Aim();
                Frames(1);
                Input.PressButton(verb == "click" ? "Fire1" : "Fire2");
                Frames(1);
                return "";
            case "key":
                // Only 0 to 9 pass. The cast truncates, so "key 2.7" presses Alpha2.
                if (n.Length != 1 || n[0] < 0 || n[0] > 9) throw new FormatException();
                Input.PressKey(KeyCode.Alpha0 + (int)n[0]);
                Frames(2);
                return "";
            case "scroll":
                if (words.Length != 2 || (words[1] != "up" && words[1] != "down")) throw new FormatException();
                Input.SetAxis("Mouse ScrollWheel", words[1] == "up" ? 0.1f : -0.1f);
                Frames(2);
                return "";
            case "drop":
                Input.PressButton("Drop");
                Frames(2);
                return "";
            case "show":
                var text = new StringBuilder();
                // The walk starts only from root objects, and Show recurses into their children.
                // The optional second word is a name prefix, or null for everything.
                foreach (var root in Engine.SceneObjects.Where(g => g.transform.parent == null)) Show(root, 0, words.ElementAtOrDefault(1), text);
                return text.ToString();
            default:
                return $"'{verb}' is not a command: start, restart, move, wait, point, click, rclick, key, scroll, drop, show.\n";
        }
    }

    /// <summary>Presses a button that is on screen, or says it isn't there.</summary>
    string Press<T>(string button, Action<T> onClick) where T : Component
    {
        var target = Active<T>();
        // Press returns this message without stepping any frames when no active object has a T.
        if (target == null) return $"There is no {button} button on screen.\n";
        onClick(target);
        Frames(2);
        return "";
    }

    /// <summary>
    /// Seconds are turned into whole frames, rounded. With 0.02 s frames, "wait 1" runs 50 steps
    /// and "wait 0.1" runs 5.
    /// </summary>
    static int Seconds(float s) => (int)Math.Round(s / Time.fixedDeltaTime);

    /// <summary>
    /// Gives the first active object, in scene order, that carries a T, or null if none does.
    /// </summary>
    static T Active<T>() where T : Component =>
        Engine.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>The mouse stays over the pointed ground point as the camera moves.</summary>
    void Aim()
    {
        var cam = Camera.main;
        // Nothing happens when no point is set or there is no main camera, as in the menu scene.
        if (pointed.HasValue && cam != null) Input.mousePosition = cam.WorldToScreenPoint(pointed.Value);
    }

    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The mouse is re-aimed before every step, so it stays over the same ground point
            // while the camera follows the player.
            Aim();
            Engine.Step();
        }
    }

    static void Show(GameObject g, int depth, string prefix, StringBuilder text)
    {
        // An inactive object is skipped together with its whole subtree, even if a child would
        // match.
        if (!g.activeInHierarchy) return;
        bool match = prefix == null || g.name.StartsWith(prefix);
        if (match)
        {
            text.Append(new string(' ', depth * 2)).Append(g.name).Append(' ').Append(g.transform.position);
            var e = g.transform.eulerAngles;
            var rotation = $"({Degrees(e.x)}, {Degrees(e.y)}, {Degrees(e.z)})";
            if (rotation != "(0, 0, 0)") text.Append(" rot=").Append(rotation);
            foreach (var c in g.GetComponents(typeof(Component))) text.Append(State(c));
            text.Append('\n');
        }
        // Once an object matches, its children print indented under it with no filter. A
        // non-matching object passes the prefix down without adding depth, so a match deep in the
        // tree prints at depth 0.
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, match ? depth + 1 : depth, match ? null : prefix, text);
    }

    /// <summary>
    /// The arms are tried in order, so SpriteRenderer must stay above Renderer or the Renderer arm
    /// would take it. For an orthographic camera, 2 / m00 and 2 / m11 are the visible width and
    /// height.
    /// </summary>
    static string State(Component c) => c switch
    {
        Text t => $" text=\"{t.text}\"",
        Slider s => $" slider={s.value:0.#}/{s.maxValue:0.#}",
        Image i => $" image={i.sprite?.name ?? "none"} color={i.color}",
        SpriteRenderer s => $" sprite={s.sprite?.name ?? "none"}" + (s.flipX ? " flipped" : "") + (s.sortingLayerName == "Default" ? "" : $" order={s.sortingOrder} layer={s.sortingLayerName}") + Material(s),
        Renderer r => Material(r),
        Camera cam => $" view={2f / cam.projectionMatrix.m00:0.##}x{2f / cam.projectionMatrix.m11:0.##}",
        CanvasRenderer r => $" alpha={r.GetAlpha():0.##}",
        Collider col => $" collider={(col.enabled ? "on" : "off")}",
        Collider2D col => $" collider2D={(col.enabled ? "on" : "off")}",
        Animator a => $" animation={a.state}" + (a.normalizedTime == 0f ? "" : $"@{a.normalizedTime:0.##}") + (a.enabled ? "" : " (stopped)"),
        Animation a => a.playing ? " animation=playing" : " animation=stopped",
        AudioSource a => a.isPlaying ? $" sound={a.Sounding.name}" : "",
        ParticleSystem p => p.isPlaying ? $" particles={p.emission.rateOverTime.constant:0}/s" : "",
        Light l => $" light={l.color} x{l.intensity:0.##}",
        _ => "",
    };

    /// <summary>
    /// Angles within 0.05 of 0 or 360 print as "0". For example, 359.97 prints as 0, so a rotation
    /// of all zeros leaves rot= out of the listing.
    /// </summary>
    static string Degrees(float a) => Mathf.Abs(a) < 0.05f || a >= 359.95f ? "0" : a.ToString("0.#");

    /// <summary>The material the renderer uses, with the values set on it.</summary>
    static string Material(Renderer r) => r.sharedMaterial == null ? ""
        : $" material={r.sharedMaterial.name}" + string.Concat(r.sharedMaterial.Values.Select(v => $" {v.Key}={v.Value:0.##}"));
}
