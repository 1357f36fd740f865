// The start: plays the engine's part for the game in src/ — it registers the scenes, runs the
// frame loop and passes a player's commands (look, click, set, key, wait) read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays the engine's part without a screen: Launch builds scene 0, and Execute turns one input
    /// line into a call on scene objects. It then steps frames through Host until nothing is
    /// pending or the program quits.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// Every Host.Step advances the clock by this much, so one second of waiting is 50 frames.
        /// </summary>
        public const float FrameTime = 0.02f;
        /// <summary>
        /// Upper bound in simulated seconds for RunUntilIdle: 120 / 0.02 allows at most 6000 frames
        /// while something stays pending.
        /// </summary>
        public const float MaxIdleWait = 120f;
        /// <summary>The sign-in client id the scene's inspector holds unless --client-id gives another.</summary>
        public const string DefaultClientID = "program-client";
        private readonly TextWriter output;

        public Game(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Registers scenes 0 to 3, loads scene 0 with that sign-in client id and runs its first
        /// frame and the next, in which the SDKs answer.
        /// </summary>
        public void Launch(int? seed, string clientID = DefaultClientID)
        {
            Host.Reset();
            if (seed.HasValue)
            {
                UnityEngine.Random.InitState(seed.Value);
            }
            Host.RegisterScene(0, () =>
            {
                Transform canvas = new GameObject("Canvas").transform;
                // The ids the scene's inspector holds.
                GameObject managerObject = new GameObject("InterfaceManager");
                // The object stays inactive while InterfaceManager is added, so its Awake and
                // OnEnable wait until SetActive(true) below, after the ids are filled in.
                managerObject.SetActive(false);
                InterfaceManager manager = managerObject.AddComponent<InterfaceManager>();
                manager.clientID = clientID;
                manager.groMoreAppId_Android = "5000001";
                manager.groMoreRewardAdId_Android = "900000001";
                manager.umengId_Android = "program-umeng";
                managerObject.SetActive(true);
                // Renamed from Unity's "(Clone)" name so that Find paths can use
                // Canvas/StartLoadPanel.
                UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/StartLoadPanel"), canvas).name = "StartLoadPanel";
            });
            // Scenes 1 to 3 contain only an empty root named Canvas, which the scene states look
            // up by name to parent their panels.
            for (int i = 1; i <= 3; i++)
            {
                Host.RegisterScene(i, () => new GameObject("Canvas"));
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            Host.Step(FrameTime);
            Host.Step(FrameTime);
        }

        public bool Quit => Host.QuitRequested;

        /// <summary>Runs one command line; false once the program has quit.</summary>
        public bool Execute(string line)
        {
            // Splits into at most three words: the command, a target path and the rest kept whole.
            // So "click Canvas/Dialog OnButtonDown 1" gives target Canvas/Dialog and call
            // "OnButtonDown 1". A target with spaces works only for look, which joins its words
            // back.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs no frames.
            if (words.Length == 0)
            {
                return !Quit;
            }
            try
            {
                switch (words[0])
                {
                    case "look":
                        // look returns before RunUntilIdle, so it never advances time.
                        Look(words.Length > 1 ? Find(string.Join(" ", words.Skip(1))) : null);
                        return !Quit;
                    case "click":
                        // A missing word throws IndexOutOfRangeException, which the catch below
                        // prints as an error.
                        Click(Find(words[1]), words[2]);
                        break;
                    case "set":
                        Set(Find(words[1]), words[2]);
                        break;
                    case "key":
                        // The key name must match a KeyCode member exactly, case included, such as
                        // Escape.
                        Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                        break;
                    case "wait":
                        // Like every command that succeeds, the wait is followed by RunUntilIdle,
                        // so at least one extra frame runs.
                        Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    default:
                        output.WriteLine("unknown command: " + words[0]);
                        return !Quit;
                }
            }
            catch (Exception e)
            {
                // A failed command prints its message and skips RunUntilIdle, so no frame runs for
                // it.
                output.WriteLine("error: " + e.Message);
                return !Quit;
            }
            RunUntilIdle();
            return !Quit;
        }

        /// <summary>Runs frames for that much time.</summary>
        public void Run(float seconds)
        {
            // The half-frame margin absorbs float drift in t. With wait 1 the loop stops once t
            // passes 0.99, after exactly 50 steps; wait 0 runs none.
            for (float t = 0; t < seconds - FrameTime / 2 && !Quit; t += FrameTime)
            {
                Host.Step(FrameTime);
            }
        }

        /// <summary>Runs frames until nothing is pending, one at least.</summary>
        public void RunUntilIdle()
        {
            // t counts simulated time so the loop ends after MaxIdleWait even if Host.Pending
            // never clears; the do-while runs one Step even when nothing is pending.
            float t = 0;
            do
            {
                Host.Step(FrameTime);
                t += FrameTime;
            }
            while (Host.Pending && !Quit && t < MaxIdleWait);
        }

        /// <summary>A path of names or child indices separated by '/', from a root object.</summary>
        public static GameObject Find(string path)
        {
            string[] steps = path.Split('/');
            // Among roots with the first name an active one is preferred; OrderBy is stable, so
            // ties keep Host.Roots order.
            GameObject current = Host.Roots.Where(o => o.name == steps[0]).OrderBy(o => o.activeSelf ? 0 : 1).FirstOrDefault();
            for (int i = 1; i < steps.Length && current != null; i++)
            {
                Transform parent = current.transform;
                List<GameObject> children = Enumerable.Range(0, parent.childCount).Select(c => parent.GetChild(c).gameObject).ToList();
                int index;
                // A numeric step is always a child index, active or not, and never a name, so a
                // child named 3 is reachable only by its position. An index past the last child
                // gives null.
                current = int.TryParse(steps[i], out index) ? (index < children.Count ? children[index] : null)
                    : children.Where(o => o.name == steps[i]).OrderBy(o => o.activeSelf ? 0 : 1).FirstOrDefault();
            }
            // Any step that finds nothing ends the walk with null, and the error then names the
            // whole path.
            return current ?? throw new ArgumentException("no object at " + path);
        }

        private static bool IsProject(Component component)
        {
            // True only for components whose type comes from the game's own assembly, the one
            // holding GamePanel, so Unity components are never clicked or listed.
            return component.GetType().Assembly == typeof(GamePanel).Assembly;
        }

        private static IEnumerable<MethodInfo> Buttons(Component component)
        {
            // Callable methods are public, instance and void, declared by a type of the game's
            // assembly, not property or event accessors, with no parameter or exactly one int,
            // float or string.
            return component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.DeclaringType.Assembly == typeof(GamePanel).Assembly
                && m.ReturnType == typeof(void) && !m.IsSpecialName && (m.GetParameters().Length == 0 || m.GetParameters().Length == 1
                && new[] { typeof(int), typeof(float), typeof(string) }.Contains(m.GetParameters()[0].ParameterType)));
        }

        public void Click(GameObject target, string call)
        {
            // Gives the method name, then at most one argument kept whole, so a string argument
            // may hold spaces.
            string[] words = call.Split(' ', 2);
            foreach (Component component in target.GetComponents<Component>().Where(IsProject))
            {
                // The first project component in GetComponents order with a method of that name
                // and parameter count wins.
                MethodInfo method = Buttons(component).FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1);
                if (method != null)
                {
                    // For a parameterless method the Select is empty and words[1] is never read.
                    // Otherwise the text is converted with invariant culture, so "0.5" becomes
                    // 0.5f, and bad text throws into Execute's catch.
                    object[] args = method.GetParameters().Select(p => Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    try
                    {
                        method.Invoke(component, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        // An exception inside the game method is printed with its stack but does
                        // not fail the command, so frames still run afterwards.
                        output.WriteLine("ERROR: " + e.InnerException);
                    }
                    return;
                }
            }
            // Reached when no project component has a matching method.
            throw new ArgumentException("no " + call + " on " + target.name);
        }

        public static void Set(GameObject target, string value)
        {
            InputField field = target.GetComponent<InputField>();
            Slider slider = target.GetComponent<Slider>();
            // An InputField wins when the object has both kinds of control.
            if (field != null)
            {
                field.text = value;
            }
            else if (slider != null)
            {
                slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new ArgumentException(target.name + " has no InputField or Slider");
            }
        }

        /// <summary>Prints the active objects on screen; a panel parked at 3000 or more on both axes is off screen.</summary>
        public void Look(GameObject target)
        {
            // A named target is printed with index 0, but Print still hides it and its children
            // when it is inactive or parked.
            if (target != null)
            {
                Print(target, 0, 0);
                return;
            }
            List<GameObject> roots = Host.Roots.ToList();
            for (int i = 0; i < roots.Count; i++)
            {
                // Root indices are only printed: Find reads the first step as a name, so paths
                // begin with a root's name.
                Print(roots[i], i, 0);
            }
        }

        private void Print(GameObject item, int index, int depth)
        {
            Vector3 local = item.transform.localPosition;
            // Both axes must be far off, so a panel at (3000, 0) is still printed. A skipped
            // object hides its whole subtree.
            if (!item.activeSelf || Math.Abs(local.x) >= 3000 && Math.Abs(local.y) >= 3000)
            {
                return;
            }
            StringBuilder line = new StringBuilder(new string(' ', depth * 2) + "[" + index + "] " + item.name);
            Vector2 size = ((RectTransform)item.transform).sizeDelta;
            // Sizes print with at most one decimal, so 12.34 by 80 shows size=12.3x80.
            if (size.x != 100 || size.y != 100)
            {
                // A bar such as an HP bar shows its fill as its size.
                line.Append(string.Format(CultureInfo.InvariantCulture, " size={0:0.#}x{1:0.#}", size.x, size.y));
            }
            foreach (Component component in item.GetComponents<Component>())
            {
                switch (component)
                {
                    case Text text:
                        // Line breaks are escaped so each object stays on one output line.
                        line.Append(" text=\"" + text.text.Replace("\r", "").Replace("\n", "\\n") + "\"");
                        break;
                    case InputField field:
                        line.Append(" input=\"" + field.text + "\"");
                        break;
                    case Slider slider:
                        line.Append(" slider=" + slider.value.ToString(CultureInfo.InvariantCulture));
                        break;
                    case Image image:
                        line.Append(string.Format(CultureInfo.InvariantCulture, " image=({0:0.##},{1:0.##},{2:0.##})", image.color.r, image.color.g, image.color.b));
                        break;
                    case AudioSource audio:
                        line.Append(string.Format(CultureInfo.InvariantCulture, " audio=({0}, volume {1}, {2})", audio.clip == null ? "none" : audio.clip.name, audio.volume, audio.isPlaying ? "playing" : "stopped"));
                        break;
                }
                if (IsProject(component))
                {
                    // Lists the component's callable methods; a one-parameter method shows its
                    // parameter type's CLR name, as in TypeName[MethodA, MethodB <Int32>].
                    line.Append(" " + component.GetType().Name + "[" + string.Join(", ", Buttons(component).Select(m =>
                        m.Name + (m.GetParameters().Length == 0 ? "" : " <" + m.GetParameters()[0].ParameterType.Name + ">"))) + "]");
                }
            }
            output.WriteLine(line);
            for (int i = 0; i < item.transform.childCount; i++)
            {
                // Child numbers are positions among all children, hidden ones included, so they
                // match Find's numeric steps even where the printout has gaps.
                Print(item.transform.GetChild(i).gameObject, i, depth + 1);
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            // Each flag's value is the argument right after it; without a flag the seed stays
            // unset and the default client id is used.
            int seedIndex = Array.IndexOf(args, "--seed");
            int clientIndex = Array.IndexOf(args, "--client-id");
            Game game = new Game(Console.Out);
            game.Launch(seedIndex >= 0 ? int.Parse(args[seedIndex + 1]) : null, clientIndex >= 0 ? args[clientIndex + 1] : Game.DefaultClientID);
            string line;
            // The loop ends on quit or end of input; Execute's result is not needed because Quit
            // is checked here.
            while (!game.Quit && (line = Console.ReadLine()) != null)
            {
                game.Execute(line);
            }
        }
    }
}
