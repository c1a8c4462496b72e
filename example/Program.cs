// The example: does the Unity player's part. It builds the two scenes in code, as the editor would lay them out,
// starts at MainMenu, reads commands from standard input and prints the screen as a status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Status lists a panel only while GameObject.Find returns it, and Find needs the object active
    /// in the hierarchy, so the line shows just the panels on screen.
    /// </summary>
    static readonly string[] panels = { "Cargando", "Tutorial", "Perder", "Pausa" };

    public static void Main()
    {
        Console.WriteLine(Start());
        // Stops when standard input ends or a command has set Engine.quit; the quit test comes
        // before ReadLine, so no line is read after quitting, and a quitting command prints "quit"
        // in place of a status.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            string said = Run(line);
            Console.WriteLine(Engine.quit ? "quit" : said);
        }
    }

    // Starts the game anew: no singleton kept from a run before.
    public static string Start()
    {
        AudioManager.i = null;
        GameManager.i = null;
        UIManager.i = null;
        Engine.Reset();
        // Engine.Load runs the builder for a name and then sends Awake to each behaviour it added,
        // so SceneManager.LoadScene("MainScene") from the game's scripts lands in MainScene below.
        Engine.scenes["MainMenu"] = MainMenuScene;
        Engine.scenes["MainScene"] = MainScene;
        Engine.Load("MainMenu");
        // One frame runs Start on the new behaviours, so the first status line shows the scene as
        // it stands after Start.
        Step();
        return Status();
    }

    public static string Run(string command)
    {
        // Only the first space splits: "press Foo Bar" gives the argument "Foo Bar"; an empty line
        // gives the word "" and falls to the usage text.
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Step(click: true);
                break;
            case "esc":
                Step(escape: true);
                break;
            case "press":
                // FindObjectsOfType skips inactive objects, so a button under a hidden panel
                // answers "no button"; a found button that is not interactable takes the press
                // silently, and the frame still runs.
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == argument);
                if (button == null) return "no button " + argument;
                button.OnPointerClick();
                Step();
                break;
            // The frame count is seconds times 30, rounded: "wait 0.1" runs 3 frames and "wait
            // 0.01" none, though it still prints a status; a number that does not parse falls to
            // the usage text.
            case "wait" when float.TryParse(argument, CultureInfo.InvariantCulture, out float seconds):
                for (int frame = 0; frame < Math.Round(seconds / Engine.FrameTime) && !Engine.quit; frame++) Step();
                break;
            default:
                return "commands: click | esc | press NAME | wait SECONDS";
        }
        return Status();
    }

    // Runs one frame, then lays the marker along the bar from the slider's value, for the next one.
    static void Step(bool click = false, bool escape = false)
    {
        Engine.Frame(click, escape);
        GameObject marker = GameObject.Find("LaughPosition");
        if (marker != null)
        {
            Slider bar = UIManager.i.sliderLaughBar;
            // Maps the slider's range onto x from -250 to 250: with min 0, max 100 and value 25
            // the marker sits at -250 + 500 × 0.25 = -125; y matches SuccessArea, so only x
            // decides the overlap.
            marker.transform.localPosition = new Vector2(-250 + 500 * (bar.value - bar.minValue) / (bar.maxValue - bar.minValue), -50.4f);
        }
    }

    public static string Status()
    {
        string line = $"[{Engine.scene}] {string.Join(" ", panels.Where(p => GameObject.Find(p) != null))} |";
        if (UIManager.i != null)
        {
            UIManager ui = UIManager.i;
            Transform zone = ui.succesArea.transform;
            // The zone's half-width is its collider size times its scale over two: 20 × 10 / 2 =
            // 100 at the start, so at x = -200 it prints zona=-300..-100; a hidden zone prints
            // "-".
            float half = zone.GetComponent<BoxCollider>().size.x * zone.localScale.x / 2;
            // A Point whose button is not interactable carries "(x)" after its name.
            line += $" {ui.TMPTiempoRestante.text} {ui.TMPPuntos.text} {ui.TMPDificultad.text}"
                + $" risa={Whole(GameManager.i.laughBar.laugh)} marca={Whole(GameObject.Find("LaughPosition").transform.localPosition.x)}"
                + " zona=" + (zone.gameObject.activeSelf ? $"{Whole(zone.localPosition.x - half)}..{Whole(zone.localPosition.x + half)}" : "-")
                + $" estado={GameObject.Find("Chica").GetComponent<Animator>().GetFloat("Estado")} "
                + string.Join(" ", GameManager.i.botones.Select(p => p.name + (p.GetComponent<Button>().interactable ? "" : "(x)")));
        }
        return line + $" timeScale={Time.timeScale}";
    }

    /// <summary>
    /// Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    static int Whole(float value) => (int)Math.Round(value);

    static void MainMenuScene()
    {
        AddAudioManager();
        GameObject canvas = Make("Canvas");
        MenuController title = canvas.AddComponent<MenuController>();
        title.presiona = Make("Presiona", canvas);
        title.presiona.AddComponent<Animator>();
        title.menu = Make("Menu", canvas);
        title.tutorial = Make("Tutorial", canvas, false);
        title.cargando = Make("Cargando", canvas, false);
        MainMenu menu = canvas.AddComponent<MainMenu>();
        // Serialize goes by reflection, so the field is set whatever its access.
        Serialize(menu, "levelName", "MainScene");
        AddButton("Jugar", title.menu, menu.LoadLevel);
        AddButton("Salir", title.menu, MainMenu.Quit);
    }

    static void MainScene()
    {
        AddAudioManager();
        GameObject canvas = Make("Canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.TMPTiempoRestante = Text("TiempoRestante", canvas, "0s");
        ui.TMPPuntos = Text("Puntos", canvas, "Ronda 0");
        ui.TMPDificultad = Text("Dificultad", canvas, "Dificultad 1");
        ui.sliderLaughBar = Make("SliderRisa", canvas).AddComponent<Slider>();
        Make("LaughPosition", canvas).AddComponent<BoxCollider>();
        GameObject zone = Make("SuccessArea", canvas);
        zone.transform.localPosition = new Vector2(-200, -50.4f);
        zone.transform.localScale = new Vector2(10, 2.6f);
        // Engine's overlap test compares centres against half the summed widths: 20 × 10 + 1 × 1 =
        // 201, so the 1-unit LaughPosition box overlaps this one while its x is within 100.5 of
        // the zone's, at the same y.
        zone.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
        ui.succesArea = zone.AddComponent<RawImage>();

        GameObject game = Make("GameManager");
        GameManager manager = game.AddComponent<GameManager>();
        manager.botones = new List<GameObject>();
        manager.succesAreaController = zone.AddComponent<SuccessAreaController>();
        manager.timer = Make("Timer", game).AddComponent<Timer>();
        manager.laughBar = Make("LaughBar", game).AddComponent<LaughBar>();
        GameObject girl = Make("Chica", manager.laughBar.gameObject);
        girl.AddComponent<Animator>();
        Serialize(manager.laughBar, "girl", girl);
        PointController pointController = Make("PointController", game).AddComponent<PointController>();
        Serialize(pointController, "laughBar", manager.laughBar);
        // Each Point's number is passed to PointController.OnClick; its two listeners run in the
        // order added, OnClick first, then SendPoint.
        foreach ((string name, float laugh) in new[] { ("Cuello", 8f), ("Panza", 10f), ("Axilas", 12f), ("Pies", 15f) })
        {
            GameObject point = Make(name, canvas);
            point.AddComponent<RawImage>();
            Point tickle = point.AddComponent<Point>();
            tickle.colorActivated = new Color(1, 1, 1, 1);
            tickle.colorDeactivated = new Color(0.5f, 0.5f, 0.5f, 1);
            tickle.colorPausa = new Color(1, 1, 0, 1);
            Button button = point.AddComponent<Button>();
            // The foreach variables are fresh each pass, so each lambda keeps its own laugh and
            // point.
            button.onClick.AddListener(() => pointController.OnClick(laugh));
            button.onClick.AddListener(() => pointController.SendPoint(point));
        }

        // Perder starts inactive, so its two buttons cannot be pressed until something shows the
        // panel.
        ui.perder = Make("Perder", canvas, false);
        Reiniciar restart = ui.perder.AddComponent<Reiniciar>();
        AddButton("Reiniciar", ui.perder, restart.OnClick);
        AddButton("Salir", ui.perder, restart.Salir);

        GameObject pause = Make("Pausa", canvas, false);
        // PauseMenu sits on the always-active canvas, not on the hidden Pausa panel, so its Start
        // and Update run from the first frame.
        PauseMenu pauseMenu = canvas.AddComponent<PauseMenu>();
        Serialize(pauseMenu, "pauseMenuGUI", pause);
        Serialize(pauseMenu, "sceneToLoad", "MainScene");
        AddButton("RestartLevel", pause, pauseMenu.RestartLevel);
        AddButton("MainMenu", pause, pauseMenu.MainMenu);
    }

    // The sounds come from AudioManager's own CargarAudios(), before its Awake; the two loops repeat.
    static void AddAudioManager()
    {
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.sonidos = new List<Sonido>();
        audio.CargarAudios();
        foreach (Sonido sonido in audio.sonidos)
        {
            // Only the two named sounds loop; every other Sonido gets repetir = false, whatever
            // CargarAudios set.
            sonido.repetir = sonido.Nombre == "26124Loop" || sonido.Nombre == "24124loop";
        }
    }

    /// <summary>
    /// An object made inactive still gets Awake from Engine.Load, which checks only for
    /// destruction, but no Start or Update until it and its parents are active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        TextMeshProUGUI made = Make(name, parent).AddComponent<TextMeshProUGUI>();
        made.text = text;
        return made;
    }

    static void AddButton(string name, GameObject parent, UnityAction onClick)
    {
        Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    // Sets a serialized field, private ones too, as Unity's loader does.
    static void Serialize(object target, string field, object value)
    {
        // GetField gives null for an unknown name and does not find private fields declared on a
        // base type, so such a name throws NullReferenceException here.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
