// The host's part, which the engine would do: it makes the scenes' objects with the references the
// Inspector would set, loads the menu, then runs the frames, clicks and buttons typed in, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    // The objects that the scripts show and hide.
    static readonly List<GameObject> toggled = new List<GameObject>();

    /// <summary>
    /// Fills Host.scenes so a routine's index is its build index: Menu is 0 and Game is 1, the
    /// numbers LoadScene takes. The count check lets the tests call this before every test without
    /// adding the routines twice.
    /// </summary>
    public static void Register()
    {
        if (Host.scenes.Count == 0)
            Host.scenes.AddRange(new Action[] { Menu, Game });
    }

    // Scene 0: the main menu, options and fish-select panels.
    static void Menu()
    {
        // Cleared first, so Status lists only the toggled objects of the scene just built;
        // LoadScene has already destroyed the previous scene's objects by then.
        toggled.Clear();
        var main = Make<MainMenu>("main menu");
        (main.score1, main.score2, main.score3) = (Make<Text>("1st"), Make<Text>("2nd"), Make<Text>("3rd"));
        var options = Make<OptionsMenu>("options");
        (options.score1, options.score2, options.score3) = (Make<Text>("options 1st"), Make<Text>("options 2nd"), Make<Text>("options 3rd"));
        // The menu's one slider feeds two handlers, which the delegate calls in the order added:
        // OptionsMenu's first, then MenuVolume's.
        var volume = options.gameObject.AddComponent<MenuVolume>();
        options.slider = volume.menuSlider = Make<Slider>("volume");
        volume.menuSlider.onValueChanged += options.OnValueChanged;
        volume.menuSlider.onValueChanged += volume.OnValueChanged;
        var select = Make<SelectFish>("fish select");
        (select.redf, select.yellowf, select.greenf) = (Toggled("redf", false), Toggled("yellowf", false), Toggled("greenf", false));
        (select.eka, select.toka, select.kolmas) = (Toggled("eka", true), Toggled("toka", true), Toggled("kolmas", true));
    }

    // Scene 1: with no click the fish lands on the ground in a second; a pipe at x = 20 reaches it in under three.
    static void Game()
    {
        toggled.Clear();
        var control = Make<GameControl>("game control");
        // The fish is centred at (-2, 1) with a 0.6 square box and full gravity. The ground tops
        // are at y = -4, so the boxes meet once the fish centre passes -3.7, a drop of 4.7. At
        // 0.02 s a step the drop after n frames is 0.003924·n(n+1)/2, which first passes 4.7 at n
        // = 49, about one second.
        var fish = Body<Fish>("fish", -2, 1, 0.6f, 0.6f, 1);
        fish.gameObject.AddComponent<AudioSource>();
        control.renderer = fish.gameObject.AddComponent<SpriteRenderer>();
        (control.scoreText, control.highScore) = (Make<Text>("score"), Make<Text>("highscore"));
        (control.newHighScore, control.gameOverText) = (Toggled("newHighScore", false), Toggled("gameOverText", false));
        (control.toMenu, control.startAgain, control.hScore) = (Toggled("toMenu", false), Toggled("startAgain", false), Toggled("hScore", false));
        // Runs for x = 0 and x = 20 only, giving two 20-wide ground pieces side by side that span
        // -10 to 30.
        for (int x = 0; x <= 20; x += 20)
            Body<ScrollingObject>("ground", x, -5, 20, 2, 0).gameObject.AddComponent<RepeatingBackground>();

        // A pipe: a top and a bottom part, and a trigger in the gap of 4 between them.
        var pipe = new GameObject("pipe", prefab: true);
        // Built as a prefab, so its behaviours get no Awake and it stays out of physics and
        // frames; only instantiated copies take part.
        pipe.AddComponent<Pipe>();
        pipe.AddComponent<ScrollingObject>();
        // Zero gravity keeps a pipe at the height it is placed, so it moves only by its velocity.
        pipe.AddComponent<Rigidbody2D>().gravityScale = 0;
        // Offsets 7 and -7 with height 10 give solid parts over y 2..12 and -12..-2. The third
        // part, at 0 with height 4, is the trigger that fills the gap -2..2.
        foreach (var y in new[] { 7f, -7f, 0f })
        {
            var part = pipe.AddComponent<BoxCollider2D>();
            (part.offset, part.size, part.isTrigger) = (new Vector2(0, y), new Vector2(1, y == 0 ? 4 : 10), y == 0);
        }
        var pool = Make<PipePool>("pipe pool");
        (pool.pipePrefabs, pool.pipeup, pool.pipedown) = (pipe, pipe.AddComponent<SpriteRenderer>(), pipe.AddComponent<SpriteRenderer>());

        Make<ToMenu>("buttons");
        var volume = Make<GameVolume>("volume");
        // In this scene the slider sits on the volume object itself and is the only Slider, so the
        // host's volume command finds it.
        volume.menuSlider = volume.gameObject.AddComponent<Slider>();
        volume.menuSlider.onValueChanged += volume.OnValueChanged;
        volume.menuSlider.onValueChanged += volume.gameObject.AddComponent<FishVolume>().OnValueChanged;
        Make<AdManager>("ads");
    }

    /// <summary>
    /// AddComponent sends Awake at once, before the caller fills the fields it assigns afterwards.
    /// Start, which LoadScene sends once the whole routine has returned, is the first message that
    /// sees those fields set.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Adds the object to the list that Status reports and sets its starting visibility; a hidden
    /// object still exists and can be found.
    /// </summary>
    static GameObject Toggled(string name, bool shown)
    {
        toggled.Add(new GameObject(name));
        toggled[^1].SetActive(shown);
        return toggled[^1];
    }

    /// <summary>
    /// The body comes first, then its box, then T, so T's Awake already finds the Rigidbody2D and
    /// the collider. x and y give the centre of the box.
    /// </summary>
    static T Body<T>(string name, float x, float y, float width, float height, float gravityScale) where T : MonoBehaviour, new()
    {
        var body = Make<Rigidbody2D>(name);
        (body.gravityScale, body.transform.position) = (gravityScale, new Vector2(x, y));
        body.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return body.gameObject.AddComponent<T>();
    }

    public static void Main()
    {
        // Makes Vector2 and Color output, and float.TryParse in the volume command, use a dot
        // whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Register();
        SceneManager.LoadScene(0);
        Status();
        // Stops at the end of input or when Application.Quit clears Host.running.
        for (string line; Host.running && (line = Console.ReadLine()) != null;)
        {
            var w = line.Split(' ');
            if (line == "click")
                Host.Frame(click: true);
            else if (w[0] == "wait" && w.Length == 2 && int.TryParse(w[1], out int frames))
                while (frames-- > 0)
                    Host.Frame();
            else if (w[0] == "volume" && w.Length == 2 && float.TryParse(w[1], out float v))
            {
                // Setting value alone calls no handler, so the handlers are invoked by hand
                // straight after it.
                var slider = Object.FindObjectOfType<Slider>();
                slider.value = v;
                slider.onValueChanged();
            }
            else if (w.Length > 1 || !Button(line))
            {
                // A line of several words that matched no command, or a single word that names no
                // button method, prints this and skips the status.
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            Status();
        }
    }

    // A UI button: the public method of that name on the first of the scene's behaviours that has one.
    static bool Button(string name)
    {
        // Behaviours come in scene order, object by object, and hidden objects are included, so
        // the first created object with the method wins. DeclaredOnly skips inherited methods and
        // Type.EmptyTypes matches only parameterless ones; "PlayGame", for example, calls
        // MainMenu.PlayGame.
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
            if (b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) is MethodInfo m)
            {
                m.Invoke(b, null);
                return true;
            }
        return false;
    }

    // What the screen would show.
    static void Status()
    {
        // Lists every Text in the scene with its object's name and content, including Texts on
        // hidden objects.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}: " + string.Join(", ", Object.FindObjectsOfType<Text>().Select(t => $"{t.gameObject.name} \"{t.text}\"")));
        Console.WriteLine("  shown: " + string.Join(" ", toggled.Where(o => o.activeSelf).Select(o => o.name)));
        var fish = Object.FindObjectOfType<Fish>();
        if (fish != null)
        {
            var r = fish.transform.rotation;
            // For a turn about z only, z = sin(θ/2) and w = cos(θ/2), so Atan2 gives θ/2 in
            // radians and multiplying by 360/π gives θ in degrees. At 30°, z ≈ 0.259 and w ≈
            // 0.966, Atan2 ≈ 0.262, and times 114.6 gives about 30.
            Console.WriteLine($"  fish {fish.transform.position} velocity {fish.GetComponent<Rigidbody2D>().velocity} tilt {Math.Atan2(r.z, r.w) * 360 / Math.PI:0} colour {fish.GetComponent<SpriteRenderer>().color}{(fish.isDead ? " dead" : "")}, flaps {fish.GetComponent<AudioSource>().playCount}");
            // Only the live clones are listed, since the prefab is outside the scene.
            Console.WriteLine($"  pipes {string.Join(" ", Object.FindObjectsOfType<Pipe>().Select(p => p.transform.position))} colour {Object.FindObjectOfType<PipePool>().pipeup.color}");
        }
        // Ad placements build up across scene loads, because this list is static and nothing here
        // clears it.
        Console.WriteLine($"  volume {AudioListener.volume:0.##}, ads shown: {string.Join(" ", Advertisement.shown)}");
    }
}
