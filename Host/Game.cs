using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// The running game: sets up the engine stand-in, registers the scenes and prefabs, loads the
    /// first scene, then runs frames at a fixed step and executes the player's commands.
    /// Commands (one a line): click &lt;object&gt; [&lt;method&gt; [arg]], wait &lt;seconds&gt;, show, quit.
    /// </summary>
    public static class Game
    {
        /// <summary>Seconds of one frame.</summary>
        public const float Step = 0.02f;

        public const string FirstScene = Scenes.MainUI;

        /// <summary>Set by `quit`.</summary>
        public static bool Quit { get; private set; }

        /// <summary>
        /// Starts a new game: drops everything from an earlier one, points the stand-in at the
        /// folders (null: the defaults), builds the first scene and runs its first frame.
        /// </summary>
        public static void Start(string saveFolder = null, string resourcesFolder = null)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

            Engine.Reset();
            Engine.SaveFolder = saveFolder ?? Settings.DefaultSaveFolder();
            Engine.ResourcesFolder = resourcesFolder ?? Settings.DefaultResourcesFolder();
            Directory.CreateDirectory(Engine.SaveFolder);
            Quit = false;

            Scenes.Register();
            Prefabs.Register();
            // The gift-pack centre's object receives the billing SDK's answers.
            AndroidJavaObject.BillingReceiver = Scenes.LibaoCenterName;

            Engine.LoadFirstScene(FirstScene);
            Engine.Frame(Step);
        }

        /// <summary>Runs frames for the given (unscaled) seconds.</summary>
        public static void Wait(float seconds)
        {
            if (seconds <= 0) return;
            Engine.Run(seconds, Step);
        }

        /// <summary>
        /// A click as a button gives it: with a method, SendMessage(method[, arg]) to the named
        /// active object; without, presses the object's Button (its editor-wired listeners).
        /// The object is a name, a path "a/b", or name#n for the n-th active one of that name.
        /// Returns "" or what went wrong.
        /// </summary>
        public static string Click(string obj, string method = null, string arg = null)
        {
            GameObject go = FindActive(obj);
            if (go == null) return "no active object '" + obj + "'";
            if (Covered(go, MaskedDialogs())) return "'" + obj + "' is covered";
            if (method == null)
            {
                Button b = go.GetComponent<Button>();
                if (b == null) return "'" + obj + "' is not a button";
                if (!b.Press()) return "'" + obj + "' can't be pressed now";
                return "";
            }
            if (arg == null) go.SendMessage(method);
            else go.SendMessage(method, arg);
            return "";
        }

        /// <summary>
        /// The screen: the scene, the active panels, the active buttons no mask covers, and every active Text that
        /// says something ("object: text"; texts of same-named objects next to each other are
        /// joined by " | ").
        /// </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("scene: ").Append(Engine.CurrentScene);
            if (Time.timeScale != 1f) sb.Append("  (timeScale ").Append(Time.timeScale.ToString(CultureInfo.InvariantCulture)).Append(")");
            sb.Append('\n');
            List<string> panels = new List<string>();
            List<string> buttons = new List<string>();
            List<KeyValuePair<GameObject, string>> texts = new List<KeyValuePair<GameObject, string>>();
            List<Transform> dialogs = MaskedDialogs();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                if (go.GetComponent<Panel>() != null) panels.Add(go.name);
                Button b = go.GetComponent<Button>();
                if (b != null && b.interactable && !Covered(go, dialogs)) buttons.Add(go.name);
                foreach (Text t in go.GetComponents<Text>())
                    if (t.enabled && !string.IsNullOrEmpty(t.text)) texts.Add(new KeyValuePair<GameObject, string>(go, t.text));
            }
            sb.Append("panels: ").Append(Group(panels)).Append('\n');
            sb.Append("buttons: ").Append(Group(buttons)).Append('\n');
            // A text is labelled by its object's name, or "parent/name" when texts of that name sit under different parents.
            Dictionary<string, string> firstParent = new Dictionary<string, string>();
            HashSet<string> ambiguous = new HashSet<string>();
            foreach (KeyValuePair<GameObject, string> t in texts)
            {
                string parent = t.Key.transform.parent != null ? t.Key.transform.parent.name : "";
                string seen;
                if (!firstParent.TryGetValue(t.Key.name, out seen)) firstParent[t.Key.name] = parent;
                else if (seen != parent) ambiguous.Add(t.Key.name);
            }
            List<KeyValuePair<string, string>> labelled = new List<KeyValuePair<string, string>>();
            foreach (KeyValuePair<GameObject, string> t in texts)
            {
                string label = t.Key.name;
                if (ambiguous.Contains(label) && t.Key.transform.parent != null) label = t.Key.transform.parent.name + "/" + label;
                labelled.Add(new KeyValuePair<string, string>(label, t.Value));
            }
            for (int i = 0; i < labelled.Count; i++)
            {
                string name = labelled[i].Key;
                List<string> values = new List<string>();
                while (i < labelled.Count && labelled[i].Key == name)
                {
                    values.Add(OneLine(labelled[i].Value));
                    i++;
                }
                i--;
                sb.Append(name).Append(": ").Append(string.Join(" | ", values)).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Runs one command line and returns what it prints ("" for none).</summary>
        public static string Run(string line)
        {
            if (line == null) return "";
            string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
            switch (parts[0].ToLowerInvariant())
            {
                case "click":
                    {
                        if (parts.Length < 2) return "usage: click <object> [<method> [arg]]\n";
                        string arg = parts.Length > 3 ? string.Join(" ", parts, 3, parts.Length - 3) : null;
                        string r = Click(parts[1], parts.Length > 2 ? parts[2] : null, arg);
                        return r.Length == 0 ? "" : r + "\n";
                    }
                case "wait":
                    {
                        float s;
                        if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s))
                            return "usage: wait <seconds>\n";
                        Wait(s);
                        return "";
                    }
                case "show":
                    return Show();
                case "quit":
                case "exit":
                    Quit = true;
                    return "";
                default:
                    return "unknown command '" + parts[0] + "' (click, wait, show, quit)\n";
            }
        }

        /// <summary>The named active object: "name", "a/b" (path), or "name#n" (n-th active of that name, from 1).</summary>
        public static GameObject FindActive(string spec)
        {
            int n = 1;
            string name = spec;
            int hash = spec.LastIndexOf('#');
            if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out n)) name = spec.Substring(0, hash);
            else n = 1;
            if (name.IndexOf('/') >= 0 && n == 1) return GameObject.Find(name);
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go == null || go.name != name || !go.activeInHierarchy) continue;
                if (--n == 0) return go;
            }
            return null;
        }

        /// <summary>The dialogs (parents) of the active masks (Blocker).</summary>
        static List<Transform> MaskedDialogs()
        {
            List<Transform> dialogs = new List<Transform>();
            foreach (GameObject go in Engine.AllObjects)
                if (go != null && go.activeInHierarchy && go.GetComponent<Blocker>() != null) dialogs.Add(go.transform.parent);
            return dialogs;
        }

        /// <summary>True while an active mask lies over the object: the object is outside that mask's dialog.</summary>
        static bool Covered(GameObject go, List<Transform> dialogs)
        {
            foreach (Transform dialog in dialogs)
                if (!go.transform.IsChildOf(dialog)) return true;
            return false;
        }

        static string Group(List<string> names)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < names.Count; i++)
            {
                int count = 1;
                while (i + 1 < names.Count && names[i + 1] == names[i])
                {
                    count++;
                    i++;
                }
                result.Add(count > 1 ? names[i] + " x" + count : names[i]);
            }
            return string.Join(", ", result);
        }

        static string OneLine(string s)
        {
            return (s ?? "").Replace("\r", "").Replace("\n", "\\n");
        }
    }

    /// <summary>Where the game keeps its save and finds its Resources: an argument, an environment setting, or the default.</summary>
    public static class Settings
    {
        public const string SaveEnv = "GAME_SAVE_DIR";
        public const string ResourcesEnv = "GAME_RESOURCES_DIR";

        /// <summary>The folder beside the built Game assembly (Game.csproj copies Resources/txt there).</summary>
        public static string DefaultResourcesFolder()
        {
            string env = Environment.GetEnvironmentVariable(ResourcesEnv);
            if (!string.IsNullOrEmpty(env)) return env;
            return Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        /// <summary>The user's local application data ("…/ActionGame/save"), else "save" in the current directory.</summary>
        public static string DefaultSaveFolder()
        {
            string env = Environment.GetEnvironmentVariable(SaveEnv);
            if (!string.IsNullOrEmpty(env)) return env;
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (!string.IsNullOrEmpty(local)) return Path.Combine(local, "ActionGame", "save");
            return Path.Combine(Directory.GetCurrentDirectory(), "save");
        }
    }
}
