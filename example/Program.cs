// Plays Unity's part for the scripts of 001_part and 002_part on the stand-in: builds the objects that
// a job's scene holds, runs the frame loop, hands on the input from the command line and prints what
// the scripts changed. Usage: dotnet run --project example -- JOB [Field=value|seed=N|wait=S|INPUT]...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// The values from the last report: shown holds object states and properties, placed holds
    /// positions. Print compares against them, so only changes are printed.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>(), placed = new Dictionary<string, string>();

    /// <summary>
    /// Creates a named object carrying a new component T and returns that component.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// A named object on the ground plane at x, z with y 0.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    /// <summary>
    /// Returns the behaviour it wires, so a call can be chained as in Wire(Add&lt;...&gt;()).
    /// </summary>
    static T Wire<T>(T behaviour) where T : MonoBehaviour => EngineLoop.Wire(behaviour);

    /// <summary>
    /// Reads a public instance field by name through reflection; the field must exist or the call
    /// throws.
    /// </summary>
    static object Get(object target, string field) => target.GetType().GetField(field).GetValue(target);

    static void Show(params GameObject[] objects) { foreach (var o in objects) o.SetActive(true); }

    /// <summary>A UI click: it reaches the handler only on a shown, interactable button.</summary>
    static Action Click(Button button, string method, Component target) => () =>
    {
        if (button.interactable && button.gameObject.activeSelf) target.gameObject.SendMessage(method);
        else Console.WriteLine($"  {button.gameObject.name} is not clickable now");
    };

    /// <summary>
    /// The key counts as held for every frame of that span and is released afterwards.
    /// </summary>
    static Action Hold(KeyCode key, float seconds) => () =>
    {
        Input.keysHeld.Add(key);
        Run(seconds);
        Input.keysHeld.Remove(key);
    };

    /// <summary>"x,z" places the hero there; "e" holds E.</summary>
    static Func<string, Action> Walker(GameObject hero) => token => token == "e" ? Hold(KeyCode.E, 0.2f)
        : token.Split(',') is { Length: 2 } p ? () => hero.transform.position = new Vector3(Num(p[0]), 0, Num(p[1])) : null;

    /// <summary>
    /// Invariant culture, so "1.5" parses the same under any locale.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Steps of 1/60 s; the 1e-4 margin absorbs float drift, so 0.1 s runs exactly six frames
    /// instead of a seventh whose t is a hair under 0.1.
    /// </summary>
    static void Run(float seconds)
    {
        for (var t = 0f; t < seconds - 1e-4f; t += 1 / 60f)
        {
            EngineLoop.Frame();
            Report(false);
            // Stops after the frame in which a script quit or loaded a level.
            if (Application.hasQuit || Application.loadedLevelName != null) return;
        }
    }

    /// <summary>Prints each state that changed: Global's fields, shown and hidden objects, texts, colours, bar scales, animator parameters, clips, the level and quit; positions only when asked.</summary>
    static void Report(bool positions)
    {
        var now = new Dictionary<string, string>();
        var where = new Dictionary<string, string>();
        // Every public static field of Global, written in invariant culture.
        foreach (var field in typeof(Global).GetFields()) now["Global." + field.Name] = Convert.ToString(field.GetValue(null), CultureInfo.InvariantCulture);
        foreach (var o in EngineLoop.Objects)
        {
            now[o.name] = o.activeSelf ? "shown" : "hidden";
            where[o.name] = $"at {o.transform.position} facing {o.transform.forward}";
            if (o.GetComponent<Text>() is Text text) { now[o.name + ".text"] = text.text; now[o.name + ".color"] = text.color.ToString(); }
            // Only the first MonoBehaviour is checked, and only when it comes from Global's
            // assembly; its int fields are reported.
            if (o.GetComponent<MonoBehaviour>() is MonoBehaviour script && script.GetType().Assembly == typeof(Global).Assembly)
                foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(int))) now[o.name + "." + field.Name] = field.GetValue(script).ToString();
            if (o.GetComponent<Image>() != null) now[o.name + ".scale"] = o.transform.localScale.ToString();
            // The names of the clips played so far, joined with commas.
            if (o.GetComponent<AudioSource>() is AudioSource audio) now[o.name + " played"] = string.Join(", ", audio.played.Select(c => c?.name));
            // An object without an Animator adds nothing.
            foreach (var p in o.GetComponent<Animator>()?.parameters ?? new Dictionary<string, object>()) now[o.name + " animator " + p.Key] = p.Value.ToString();
        }
        now["level loaded"] = Application.loadedLevelName;
        now["quit"] = Application.hasQuit.ToString();
        // State is always compared; positions are compared only when asked, with a space instead
        // of ": ".
        Print(shown, now, "");
        if (positions) Print(placed, where, " ");
    }

    static void Print(Dictionary<string, string> before, Dictionary<string, string> now, string separator)
    {
        // Nothing prints while before is empty, so the first call only records a baseline;
        // afterwards each new or changed key prints as "[ 1.23s] key: value".
        foreach (var pair in now.Where(p => before.Count > 0 && (!before.TryGetValue(p.Key, out var old) || old != p.Value)))
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,5:F2}s] {1}{2}{3}", Time.time, pair.Key, separator == "" ? ": " : separator, pair.Value));
        // Removals are reported only for state and only for plain object names with no space or
        // dot, that is, objects gone from EngineLoop.Objects.
        foreach (var key in before.Keys.Where(k => separator == "" && !now.ContainsKey(k) && !k.Contains(' ') && !k.Contains('.')))
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,5:F2}s] {1}: removed", Time.time, key));
        // Now becomes the baseline for the next call.
        before.Clear();
        foreach (var pair in now) before[pair.Key] = pair.Value;
    }

    /// <summary>
    /// Field=value sets a Global field before or between inputs, seed=N seeds Random, wait=S runs S
    /// seconds; any other token is the job's input, after which the loop runs for `seconds`.
    /// </summary>
    static void Play(IEnumerable<string> tokens, Func<string, Action> input, float seconds)
    {
        // Records the baseline that later reports are compared against.
        Report(true);
        var started = false;
        // The trailing null lets the loop run once more after the last token: it still starts the
        // opening run when no input was given, then stops.
        foreach (var token in tokens.Append(null))
        {
            // Once the scripts quit or load a level, the remaining tokens are ignored.
            if (Application.hasQuit || Application.loadedLevelName != null) break;
            var pair = token?.Split('=');
            // Matches only a field that Global declares; the text is converted to that field's
            // type and takes effect before the next frame.
            if (pair?.Length == 2 && typeof(Global).GetField(pair[0]) is FieldInfo field)
            {
                field.SetValue(null, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
                Console.WriteLine($"> {token}");
                continue;
            }
            // Seeding before the first input makes the scripts' random draws repeat between runs.
            if (pair?[0] == "seed") { UnityEngine.Random.InitState(int.Parse(pair[1])); continue; }
            // The opening run starts at the first token that is neither a setting nor a seed, so
            // those given earlier apply from the first frame.
            if (!started) { started = true; Run(seconds); }
            if (token == null) break;
            // wait=S runs S minus seconds, since Run(seconds) follows anyway; wait=3 with seconds
            // 0.2 runs 2.8 s plus 0.2 s.
            var action = pair[0] == "wait" ? () => Run(Num(pair[1]) - seconds) : input(token);
            // An unknown token runs no frames.
            if (action == null) { Console.WriteLine($"unknown input '{token}'"); continue; }
            Console.WriteLine($"> {token}");
            action();
            Run(seconds);
            Report(true);
        }
        // A last report after the loop has stopped for any reason.
        Report(true);
    }

    /// <summary>
    /// Each job builds the objects its scripts expect, wires the scripts and hands Play a parser
    /// for its inputs together with the seconds to run after each one.
    /// </summary>
    static readonly Dictionary<string, Action<List<string>>> Jobs = new Dictionary<string, Action<List<string>>>
    {
        ["menu"] = tokens =>
        {
            var menu1 = Add<Menu1>("Canvas");
            var buttons = new[] { "game", "quit", "title" }.ToDictionary(n => n, n => Add<Menu>(n + " button"));
            buttons["game"].isGameButton = true;
            buttons["quit"].isQuitButton = true;
            // "new" and "exit" call Menu1's handlers directly, and a button name sends OnMouseUp
            // to that button.
            Play(tokens, t => t == "new" ? menu1.NewGame : t == "exit" ? menu1.ExitBtn
                : buttons.TryGetValue(t, out var b) ? () => b.gameObject.SendMessage("OnMouseUp") : null, 0.1f);
        },
        ["intro"] = tokens =>
        {
            var audio = Add<AudioSource>("audio");
            var gate = Add<taran1>("gate");
            gate.GAudioSource = audio;
            Wire(gate);
            gate.target2.gameObject.AddComponent<Animator>();
            gate.TaranAn.AddComponent<Animator>();
            gate.Taran = Obj("ram", 0, -38);
            gate.rb = gate.Taran.AddComponent<Rigidbody>();
            var goblins = new[] { gate.Goplin1, gate.Goplin2, gate.Goplin3, gate.Goplin4 };
            var bodies = new List<Rigidbody>();
            // Goblin i stands at x -9 + 6i, z -20, and its target sits at the same x, z -36;
            // goblin 2 is at x 3.
            for (var i = 0; i < 4; i++)
            {
                goblins[i].SetActive(true);
                goblins[i].transform.position = new Vector3(-9 + 6 * i, 0, -20);
                goblins[i].AddComponent<Animator>();
                bodies.Add(goblins[i].AddComponent<Rigidbody>());
                new[] { gate.Gtarg1trans, gate.Gtarg2trans, gate.Gtarg3trans, gate.Gtarg4trans }[i].position = new Vector3(-9 + 6 * i, 0, -36);
            }
            (gate.G1rb, gate.G2rb, gate.G3rb, gate.G4rb) = (bodies[0], bodies[1], bodies[2], bodies[3]);
            gate.agtarg1 = Obj("agtarg1", 0, 0);
            gate.agtarg2 = Obj("agtarg2", 0, 25);
            (gate.agtarg1trans, gate.agtarg2trans) = (gate.agtarg1.transform, gate.agtarg2.transform);
            var elder = Add<older>("older");
            elder.GAudioSource = audio;
            elder.Older = Obj("elder", 20, 10);
            elder.oldrb = elder.Older.AddComponent<Rigidbody>();
            elder.Older.AddComponent<Animator>().currentStateLength = 1.2f;
            elder.Otarg1 = Obj("Otarg1", 20, -20);
            elder.Otarg2 = Obj("Otarg2", 5, -30);
            (elder.Otarg1trans, elder.Otarg2trans) = (elder.Otarg1.transform, elder.Otarg2.transform);
            Wire(elder);
            var wake = Add<intro>("intro");
            wake.player = Obj("hero", 0, -30);
            (wake.playertrans, wake.animator, wake.GAudioSource) = (wake.player.transform, wake.player.AddComponent<Animator>(), audio);
            wake.introcam = Obj("introcam", 5, -25);
            wake.maincam = Obj("maincam", 4, -27);
            Wire(wake);
            // No inputs are accepted; the scene plays by itself for 20 s.
            Play(tokens, t => null, 20);
        },
        ["pickup"] = tokens =>
        {
            var hero = Obj("hero", 3, 3);
            Obj("hammer", 0, 0).tag = "Hamdrop";
            Obj("shield", 4, 0).tag = "shidrop";
            var quest = Wire(Add<quest1>("gui"));
            quest.HamText.text = "Молот";
            quest.ShiText.text = "Щит";
            // A leading "shield" picks the shield script; SkipWhile then drops that token before
            // play.
            MonoBehaviour drop = tokens.FirstOrDefault() == "shield" ? Add<shield>("shield pickup") : Add<hammerdrop>("pickup");
            drop.GetType().GetField("player").SetValue(drop, hero);
            Wire(drop);
            Show((GameObject)Get(drop, "shield1"));
            if (drop is hammerdrop hammer) Show(hammer.hammer1, hammer.Block);
            Play(tokens.SkipWhile(t => t == "shield"), Walker(hero), 0.2f);
        },
        ["walk"] = tokens =>
        {
            var hero = Obj("hero", 0, 0);
            var walker = Obj("walker", 0, -10).AddComponent<playercontrol>();
            var map = Add<habrcamlight>("Main Camera");
            map.gameObject.AddComponent<Camera>();
            map.transform.position = new Vector3(4, 8, 3);
            (map.player, map.rb, map.mask) = (hero, hero.AddComponent<Rigidbody>(), 1);
            Wire(map);
            var bar = Add<HP>("HP bar");
            (bar.transform.position, bar.cam) = (new Vector3(0, 2, 0), map.transform);
            // "x,y" sets the mouse there and holds button 0 for 0.05 s.
            Play(tokens, t => t == "w" ? Hold(KeyCode.W, 1) : t == "up" ? Hold(KeyCode.UpArrow, 1) : t == "escape" ? Hold(KeyCode.Escape, 0.1f)
                : t.Split(',') is { Length: 2 } p ? () =>
                {
                    Input.mousePosition = new Vector3(Num(p[0]), Num(p[1]), 0);
                    Input.mouseButtonsHeld.Add(0);
                    Run(0.05f);
                    Input.mouseButtonsHeld.Remove(0);
                } : null, 3);
        },
        ["fight"] = tokens => Duel(tokens, Add<fightsys>("fight")),
        ["duel"] = tokens =>
        {
            var camera = Add<habrcam>("Main Camera");
            camera.gameObject.AddComponent<Camera>();
            camera.transform.position = new Vector3(4, 8, 3);
            camera.mask = 1;
            Duel(tokens, camera);
        },
        ["drops"] = tokens =>
        {
            var hero = Obj("hero", 3, 3);
            // For each choice: the script type, the tag put on the dropped item, and the name of
            // both that item's object and the script field that is shown.
            var which = new Dictionary<string, (Type type, string tag, string item)>
            {
                ["armor"] = (typeof(ArmorDrop), "Armor", "Armor"), ["head"] = (typeof(HeadDrop), "HeadDrop", "Head"), ["cloak"] = (typeof(CloackDrop), "Cloack", "Cloack"),
            };
            if (!which.TryGetValue(tokens.FirstOrDefault() ?? "", out var drop)) { Console.WriteLine("drops takes armor, head or cloak first"); return; }
            Obj(drop.item + " drop", 0, 0).tag = drop.tag;
            // The component type is only known at run time, so AddComponent is called through
            // reflection.
            var behaviour = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(drop.type).Invoke(new GameObject(drop.tag + " pickup"), null);
            behaviour.GetType().GetField("player").SetValue(behaviour, hero);
            Wire(behaviour);
            Show((GameObject)Get(behaviour, drop.item), (GameObject)Get(behaviour, "Block"));
            Play(tokens.Skip(1), Walker(hero), 0.2f);
        },
        ["healer"] = tokens =>
        {
            var healer = Add<GlobalHeal>("healer");
            healer.Talkbutton = Add<Button>("Talk button");
            healer.Healbutton = Add<Button>("Heal button");
            (healer.Talkbutton2, healer.Healbutton2) = (healer.Talkbutton.gameObject, healer.Healbutton.gameObject);
            Wire(healer);
            Show(healer.Level1, healer.Level2, healer.Level3, healer.Level4, healer.Level1gobl, healer.Level2gobl, healer.Level3gobl, healer.Level4gobl);
            Wire(Add<quest2>("quest"));
            Play(tokens, t => t == "next" ? healer.nextBTN : t == "talk" ? Click(healer.Talkbutton, "btn1", healer)
                : t == "heal" ? Click(healer.Healbutton, "Healbtn1", healer) : null, 1.2f);
        },
        ["minigame"] = tokens =>
        {
            var types = new[] { typeof(circle1), typeof(square1), typeof(Tri1), typeof(mini4) };
            var type = types.FirstOrDefault(t => t.Name == tokens.FirstOrDefault());
            if (type == null) { Console.WriteLine("minigame takes circle1, square1, Tri1 or mini4 first"); return; }
            var game = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(type.Name), null);
            Wire(game);
            // Every public field of the minigame type is read as a GameObject, and the fields are
            // numbered from 1 in order.
            var circles = type.GetFields().Select(f => (GameObject)f.GetValue(game)).ToList();
            Show(circles.ToArray());
            Play(tokens.Skip(1), t => t == "miss" ? () => game.gameObject.SendMessage("MissPress")
                : int.TryParse(t, out var n) && n >= 1 && n <= circles.Count ? Click(circles[n - 1].AddComponent<Button>(), "CirclePress" + n, game) : null, 0.1f);
        },
        ["level"] = tokens =>
        {
            var triggers = new[] { Add<Global_1level>("Global_1level"), Add<Global_2level>("Global_2level"), Add<Global_3level>("Global_3level"),
                Add<Global_4level>("Global_4level"), Add<NextStage>("NextStage"), (MonoBehaviour)Add<level_global>("level_global") };
            // A token naming a trigger object sends OnTriggerEnter to that object.
            Play(tokens, t => triggers.FirstOrDefault(b => b.gameObject.name == t) is MonoBehaviour b ? () => b.gameObject.SendMessage("OnTriggerEnter", new Collider()) : null, 0.1f);
        },
        ["end"] = tokens =>
        {
            var end = Add<End>("end trigger");
            end.Title1g = Add<Text>("Title1");
            end.Title2g = Add<Text>("Title2");
            end.Title3g = Add<Text>("Title3");
            end.Title4g = Add<Text>("Title4");
            (end.Title1, end.Title2, end.Title3, end.Title4) = (end.Title1g.gameObject, end.Title2g.gameObject, end.Title3g.gameObject, end.Title4g.gameObject);
            var exit = Add<Button>("ExitB");
            end.ExitB = exit.gameObject;
            Wire(end);
            // Everything starts hidden, so the report shows when the trigger makes each one
            // appear.
            foreach (var o in new[] { end.Title1, end.Title2, end.Title3, end.Title4, end.ExitB }) o.SetActive(false);
            Play(tokens, t => t == "enter" ? () => end.gameObject.SendMessage("OnTriggerEnter", new Collider()) : t == "exit" ? Click(exit, "Exit", end) : null, 0.5f);
        },
    };

    /// <summary>The duel of fightsys or habrcam: "enter" walks the hero into fight1's trigger, 1 to 3 click that pick's button.</summary>
    static void Duel(List<string> tokens, MonoBehaviour duel)
    {
        var hero = Obj("hero", 0, 0);
        var fields = duel.GetType();
        // The duel script must have public player and animator fields; an rb field is filled only
        // if the type declares one.
        fields.GetField("player").SetValue(duel, hero);
        fields.GetField("animator").SetValue(duel, hero.AddComponent<Animator>());
        if (fields.GetField("rb") is FieldInfo rb) rb.SetValue(duel, hero.AddComponent<Rigidbody>());
        Wire(duel);
        Show((GameObject)Get(duel, "gparticle"), (GameObject)Get(duel, "HammerPlay"));
        var trigger = Wire(Add<fight1>("fight trigger"));
        trigger.This1 = trigger.gameObject;
        // Only fightsys gets the HPBAR object with its two images.
        if (duel is fightsys) { var bars = Add<HPBAR>("HPBAR"); (bars.Pup, bars.Eup) = (Add<Image>("Pup"), Add<Image>("Eup")); }
        var stats = Add<HPATACK>("HPATACK");
        (stats.HPText, stats.ATackText) = (Add<Text>("HPText").gameObject, Add<Text>("ATackText").gameObject);
        Add<GlobalUI>("GlobalUI").GlobText = Add<Text>("GlobText").gameObject;
        // "1" to "3" click the button in field B1 to B3, calling btn1 to btn3.
        Play(tokens, t => t == "enter" ? () => trigger.gameObject.SendMessage("OnTriggerEnter", new Collider())
            : t is "1" or "2" or "3" ? Click((Button)Get(duel, "B" + t), "btn" + t, duel) : null, 2);
    }

    static int Main(string[] args)
    {
        // With no job name, or an unknown one, prints usage and returns 1.
        if (args.Length == 0 || !Jobs.TryGetValue(args[0], out var job))
        {
            Console.WriteLine("usage: JOB [Field=value|seed=N|wait=S|INPUT]... where JOB is one of: " + string.Join(", ", Jobs.Keys));
            return 1;
        }
        // Everything after the job name goes to the job as its tokens.
        job(args.Skip(1).ToList());
        return 0;
    }
}
