// The start: plays Unity's part and no more. It builds the menu (scene 0) and the six levels from the
// scripts in src/, wired as the scenes wire them, runs the frames, turns the commands typed on standard
// input into keys, taps and clicks, and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    static readonly int[] wolves = { 0, 2, 4, 4, 6, 6, 8 };
    static readonly List<GameObject> ui = new List<GameObject>();

    public static void Main(string[] args)
    {
        PlayerPrefs.path = args.Length > 0 ? args[0] : "prefs.txt";
        Engine.build = Build;
        Application.LoadLevel(0);
        Wait(0.2f);
        Show();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            Console.WriteLine("> " + line);
            float[] n = a.Skip(1).Select(s => float.TryParse(s, out float v) ? v : 0).Concat(new float[4]).ToArray();
            if (a[0] == "wait") Wait(n[0]);
            else if (a[0] == "key") Press(a[1]);
            else if (a[0] == "tap" || a[0] == "drag")
            {
                Input.mousePosition = new Vector3(n[0], n[1], 0);
                Press("Mouse0", n[2], n[3]);
            }
            else if (a[0] == "click" && GameObject.Find(a[1]) == null) Console.WriteLine(a[1] + " is not shown");
            else if (a[0] == "click")
            {
                foreach (GameObject g in Engine.scene.ToArray())
                    if (g.activeInHierarchy) g.SendMessage(a[1] + "_Click");
                Wait(0.04f);
            }
            else if (a[0] == "gui")
            {
                GUI.click = a[1];
                Engine.Frame();
                if (GUI.click != null) Console.WriteLine(a[1] + " is not drawn");
                GUI.click = null;
                Engine.Frame();
            }
            else Console.WriteLine("commands: wait SECONDS, key NAME, click BUTTON, tap X Y, drag X Y DX DY, gui NAME");
            if (!Engine.quit) Show();
        }
        if (Engine.quit) Console.WriteLine("the game quit, sleepTimeout " + Screen.sleepTimeout);
    }

    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f) && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>Holds a key, button or the pointer for two frames, down in the first, and lets go in a third; the pointer moves by dx, dy in the second.</summary>
    static void Press(string key, float dx = 0, float dy = 0)
    {
        Input.held.Add(key);
        Input.down.Add(key);
        Engine.Frame();
        Input.down.Clear();
        Input.mousePosition += new Vector3(dx, dy, 0);
        Engine.Frame();
        Input.held.Clear();
        Engine.Frame();
    }

    static void Show()
    {
        List<GameObject> live = Engine.scene.Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("scene {0}  timeScale {1}  volume {2}  sleepTimeout {3}", Application.loadedLevel, Time.timeScale, AudioListener.volume, Screen.sleepTimeout);
        Console.WriteLine("shown: " + string.Join(" ", ui.Where(g => g.activeInHierarchy).Select(g => g.name)));
        foreach (GameObject g in live)
        {
            if (g.GetComponent<UILabel>()) Console.WriteLine("label " + g.name + ": " + g.GetComponent<UILabel>().text);
            if (g.GetComponent<GUIText>()) Console.WriteLine("text " + g.name + ": " + g.GetComponent<GUIText>().text);
        }
        Console.WriteLine("gui: " + string.Join(" ", GUI.drawn));
        GameObject view = GameObject.Find("FPSCamera");
        if (!view) return;
        Console.WriteLine("cameras: " + string.Join(" ", live.Where(g => g.GetComponent<Camera>() && g.GetComponent<Camera>().enabled).Select(g => g.name)));
        Vector3 aim = view.transform.forward;
        Console.WriteLine("view: at {0}, aim {1:F1} right {2:F1} up, zoom {3}, shot pitch {4}", view.transform.position, Yaw(aim), Pitch(aim), view.GetComponent<Camera>().fieldOfView, view.GetComponent<AudioSource>().pitch);
        foreach (GameObject g in live.Where(g => g.GetComponent<Animation>()))
        {
            Vector3 d = g.transform.position - view.transform.position;
            AudioSource sound = g.GetComponent<AudioSource>();
            Console.WriteLine("{0}: {1:F1} right {2:F1} up, {3:F1} m, {4}{5}", g.name, (Yaw(d) - Yaw(aim) + 540) % 360 - 180, Pitch(d) - Pitch(aim), d.magnitude,
                sound.isPlaying ? "sound " + sound.clip.name + ", " : "", g.GetComponent<Animation>().playing);
        }
    }

    static float Yaw(Vector3 d) { return MathF.Atan2(d.x, d.z) * 180 / MathF.PI; }

    static float Pitch(Vector3 d) { return MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI; }

    static void Build(int level)
    {
        ui.Clear();
        if (level == 0) Menu();
        else Level(level);
    }

    static GameObject UI(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent ? parent.transform : null;
        ui.Add(g);
        return g;
    }

    static void Menu()
    {
        GameObject root = new GameObject("UI Root");
        StartScript ss = root.AddComponent<StartScript>();
        root.AddComponent<adscript>();
        UILevelSelection levels = root.AddComponent<UILevelSelection>();
        levels.ss = ss;
        ss.MenuPanel = UI("MenuPanel", root);
        ss.MenuPanel.SetActive(false);
        ss.LevelPanel = UI("LevelPanel", root);
        ss.quitPanel = UI("quitPanel", root);
        UIEvents events = ss.MenuPanel.AddComponent<UIEvents>();
        events.ss = ss;
        foreach (string button in new[] { "PlayBtn", "ShareBtn", "MoreBtn" }) UI(button, ss.MenuPanel);
        GameObject sound = UI("SoundBtn", ss.MenuPanel);
        events.soundOn = UI("soundOn", sound);
        events.soundOff = UI("soundOff", sound);
        ss.score = UI("Score", ss.MenuPanel).AddComponent<UILabel>();
        UI("BtnLevel1", ss.LevelPanel);
        levels.levelActive = new GameObject[5];
        levels.levelLocked = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            levels.levelActive[i] = UI("BtnLevel" + (i + 2), ss.LevelPanel);
            levels.levelLocked[i] = UI("Lock" + (i + 2), ss.LevelPanel);
        }
        UI("BtnBack", ss.LevelPanel);
        ss.quitPanel.AddComponent<quit>().startScript = ss;
        UI("YesBtn", ss.quitPanel);
        UI("NoBtn", ss.quitPanel);
    }

    /// <summary>
    /// The view stands at the origin looking along +z; the wolves come at it in a line from the front,
    /// making for the goat behind it, and the zebra waits off to the right.
    /// </summary>
    static void Level(int level)
    {
        GUISkin skin = new GUISkin { customStyles = "|menu|restart|resume|replay|levels|restart|next||||||||fire".Split('|').Select(s => new GUIStyle { name = s }).ToArray() };
        GameObject manager = new GameObject("GameManager");
        pauseGame pause = manager.AddComponent<pauseGame>();
        manager.AddComponent<AudioSource>();
        pause.level = level;
        pause.guiSkin = skin;
        pause.Objectives = Enumerable.Range(1, 6).Select(i => new Texture { name = "objective" + i }).ToArray();
        pause.pauseBtn = UI("pauseBtn", null);
        Art(pause);
        UILabel score = UI("Score", null).AddComponent<UILabel>();
        GameObject blood = new GameObject("blood");
        blood.SetActive(false);

        GameObject goat = Animal("goat", 0, -40);
        TargetMovement prey = goat.AddComponent<TargetMovement>();
        goat.AddComponent<Hit_Animal>();
        prey.targetPosition = Path("goatPath", 0, 0, -50, 0, -60, 0, -70).waypoints;
        prey.blood = blood;
        Art(prey);
        for (int i = 1; i <= wolves[level]; i++)
        {
            GameObject wolf = Animal("wolf" + i, 0, 20 + 10 * i);
            wolf.tag = "Wolf";
            wolf.transform.LookAt(goat.transform);
            AttackerMovement attacker = wolf.AddComponent<AttackerMovement>();
            wolf.AddComponent<Hit_Beast>();
            attacker.target = goat.transform;
            attacker.guiScore = score;
            attacker.guiSkin = skin;
            attacker.healthCount = 2;
            Art(attacker);
            if (i == 1) prey.enemy = wolf.transform;
        }
        GameObject zebra = Animal("zebra", 30, 30);
        zebra.AddComponent<animalDeath>().blood = blood;
        moveToPath alert = zebra.AddComponent<moveToPath>();
        alert.alertAfter = 6;
        alert.runAfter = 10;
        Art(alert);
        iMove run = zebra.AddComponent<iMove>();
        run.pathContainer = Path("zebraPath", 0, 30, 30, 60, 40, 90, 80);
        run.speed = 8;

        GameObject intro = new GameObject("StartView");
        CameraEffects effects = new GameObject("CameraEffects").AddComponent<CameraEffects>();
        effects.StartView = intro.AddComponent<Camera>();
        intro.AddComponent<AudioListener>();
        effects.imo = intro.AddComponent<hoMove>();
        effects.imo.pathContainer = Path("introPath", 5, 0, -60, 40, 0, 20, 80, -20, 60, 0, 0);
        effects.imo.onStart = true;
        effects.imo.speed = 70;
        effects.pauseBtn = pause.pauseBtn;
        GameObject player = new GameObject("FPSCamera");
        effects.ShooterView = player.AddComponent<Camera>();
        player.AddComponent<AudioListener>();
        player.AddComponent<FPSController>();
        player.AddComponent<FPSInputController>();
        player.AddComponent<GunHanddle>();
        player.AddComponent<AudioSource>();
        effects.GunView = new GameObject("GunView").AddComponent<Camera>();
        GameObject attackCam = new GameObject("attackCam");
        attackCam.AddComponent<Camera>().enabled = false;
        attackCam.AddComponent<AudioListener>().enabled = false;
        GameObject readout = new GameObject("Readout");
        readout.AddComponent<GUIText>();
        readout.AddComponent<showTimescale>();
    }

    static GameObject Animal(string name, float x, float z)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<Animation>();
        g.AddComponent<AudioSource>();
        g.AddComponent<Collider>().radius = 1.5f;
        return g;
    }

    static PathManager Path(string name, float y, params float[] xz)
    {
        PathManager path = new GameObject(name).AddComponent<PathManager>();
        path.waypoints = new Transform[xz.Length / 2];
        for (int i = 0; i < path.waypoints.Length; i++)
        {
            path.waypoints[i] = new GameObject(name + i).transform;
            path.waypoints[i].parent = path.transform;
            path.waypoints[i].position = new Vector3(xz[2 * i], y, xz[2 * i + 1]);
        }
        return path;
    }

    /// <summary>Sets each unset texture, sound and clip to a blank placeholder named after its field.</summary>
    static void Art(MonoBehaviour b)
    {
        foreach (var f in b.GetType().GetFields())
            if (new[] { typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(AnimationClip) }.Contains(f.FieldType) && f.GetValue(b) == null)
            {
                UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                art.name = f.Name.Replace("animation_", "").Replace("Animation", "").Replace("Anim", "");
                f.SetValue(b, art);
            }
    }
}
