// The console host: it does Unity's part. It starts the game, makes the screen named on the command line,
// then reads typed commands from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The host's entry point and command interpreter; Main, Run and Show all act on the one scene
    /// that Screens.Open builds, and every command ends by printing that scene again.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed once at start and appended to the unknown-command error, so it should name every
        /// case that Run's switch accepts.
        /// </summary>
        public const string Help =
            "commands: click <path> | tick <seconds> | type <path> <text> | drag <path> <dx> <dy> | show | screen <w> <h> | quit";

        /// <summary>
        /// Returns 2 when the screen name is missing or unknown, and 0 when input ends or a quit
        /// line is read; arguments after the screen name go to that screen's builder.
        /// </summary>
        public static int Main(string[] args)
        {
            // The length test comes first so that args[0] is never read from an empty array.
            if (args.Length == 0 || !Screens.All.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: host <screen>   screens: " + string.Join(", ", Screens.All.Keys));
                return 2;
            }
            // Set before anything is printed, so that non-ASCII texts in Show's output come out as
            // UTF-8.
            Console.OutputEncoding = Encoding.UTF8;
            // With only a screen name given, args[1..] is an empty array, and the screen builders
            // then fall back to their default arguments.
            Screens.Open(args[0], args[1..]);
            Console.Write(Show());
            Console.WriteLine(Help);
            string line;
            // ReadLine gives null at the end of input, so a piped script ends the loop and the
            // host returns 0.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without an echo, so a script
                // can carry its own comment lines.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit" || line == "exit") break;
                Console.WriteLine("> " + line);
                // Any exception from a command, such as a bad path, a number that won't parse or a
                // handler that throws, becomes one error line; the loop goes on and the screen is
                // still printed.
                try { Console.WriteLine(Run(line)); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
                Console.Write(Show());
            }
            return 0;
        }

        /// <summary>Runs one typed command and says what it did.</summary>
        public static string Run(string line)
        {
            // Splits only at the first space: "type Canvas/Name hello world" gives the verb "type"
            // and the rest "Canvas/Name hello world".
            var parts = line.Split(' ', 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "click": return Click(rest);
                case "tick":
                    // Parsed with the invariant culture, so "0.5" reads the same under any locale;
                    // a bad number throws FormatException, which Main reports.
                    EngineLoop.Tick(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "ticked " + rest + "s";
                case "type":
                    {
                        // Splits again at the first space only, so the typed text may itself hold
                        // spaces; with no text after the path, an empty string is typed.
                        var p = rest.Split(' ', 2);
                        var field = Find(p[0]).GetComponent<InputField>() ?? throw new ArgumentException("no input field at " + p[0]);
                        field.Type(p.Length > 1 ? p[1] : "");
                        // One frame runs after typing, so listeners on the field act before the
                        // screen is printed.
                        EngineLoop.Frame();
                        return "typed into " + p[0];
                    }
                case "drag":
                    {
                        // Expects exactly a path, dx and dy separated by single spaces; a missing
                        // number throws IndexOutOfRangeException, which Main reports.
                        var p = rest.Split(' ');
                        Drag(Find(p[0]), new Vector2(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture)));
                        return "dragged " + p[0];
                    }
                case "screen":
                    {
                        var p = rest.Split(' ');
                        // Width and height are parsed as integers and passed with full screen on.
                        UnityEngine.Screen.SetResolution(int.Parse(p[0]), int.Parse(p[1]), true);
                        return "screen " + rest;
                    }
                // Returns nothing, because Main prints the screen after every command anyway.
                case "show": return "";
                default: throw new ArgumentException("unknown command; " + Help);
            }
        }

        /// <summary>
        /// GameObject.Find sees only active objects, so hidden templates can't be named; a failed
        /// lookup throws with the path rather than returning null to the caller.
        /// </summary>
        public static GameObject Find(string path)
        {
            var go = GameObject.Find(path);
            if (go == null) throw new ArgumentException("no active object at " + path);
            return go;
        }

        /// <summary>A tap: pointer down, up and click on the object and its parents, as the EventSystem sends them.</summary>
        public static string Click(string path)
        {
            var go = Find(path);
            // One event object is reused for down, up and click, so every handler sees the same
            // pointerPress and a position taken from the object's transform.
            var e = new PointerEventData(EventSystem.current) { pointerPress = go, position = go.transform.position };
            // ExecuteHierarchy walks from the object up through its parents and runs the first
            // handler it finds, as a tap on a child graphic reaches its button.
            ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
            var handler = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler);
            EngineLoop.Frame();
            // The handler is the object that took the click, or null; the cast to object makes
            // this a plain reference test rather than Unity's overloaded equality.
            return (object)handler == null ? "nothing took the click on " + path : "clicked " + path;
        }

        /// <summary>A drag by (dx, dy) in ten steps, to the handlers on the object or its nearest parent.</summary>
        public static void Drag(GameObject go, Vector2 by)
        {
            // Picks the nearest object up the hierarchy that has an IDragHandler; with none, the
            // events go to the object itself.
            var target = ExecuteEvents.GetEventHandler<IDragHandler>(go) ?? go;
            // The press position is the start position, and dragging is already true, so drag
            // handlers treat the pointer as mid-drag from the first step.
            var e = new PointerEventData(EventSystem.current) { pointerDrag = target, position = go.transform.position, pressPosition = go.transform.position, dragging = true };
            ExecuteEvents.Execute(target, e, ExecuteEvents.beginDragHandler);
            for (int i = 0; i < 10; i++)
            {
                // Each step moves by a tenth of the total: "drag X 100 0" gives ten deltas of (10,
                // 0) and ends 100 to the right of the start.
                e.delta = by / 10f;
                e.position += e.delta;
                ExecuteEvents.Execute(target, e, ExecuteEvents.dragHandler);
                // A frame runs after every step, so code that follows the pointer frame by frame
                // sees the drag as movement over time.
                EngineLoop.Frame();
            }
            // End-drag carries the final position and the last step's delta.
            ExecuteEvents.Execute(target, e, ExecuteEvents.endDragHandler);
            EngineLoop.Frame();
        }

        /// <summary>The screen as text: the active objects with their texts, sprites and buttons.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            // Roots are the transforms with no parent; FindObjectsOfType returns active objects
            // only, and Distinct keeps each root once before the tree is printed.
            foreach (var root in GameObject.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).Distinct())
                Print(sb, root, 0);
            return sb.ToString();
        }

        private static void Print(StringBuilder sb, GameObject go, int depth)
        {
            // An object with activeSelf false is left out together with its whole subtree, even
            // children that are themselves active.
            if (!go.activeSelf) return;
            // Two spaces of indent per level below the root.
            var line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
            var text = go.GetComponent<Text>();
            // Newlines in a text are written as \n, so each object stays on one output line.
            if (text != null && text.enabled) line.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            var image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null) line.Append(" [").Append(image.sprite.name).Append(']');
            // Alpha is printed only below 1, with "0.##" giving at most two decimals and no
            // trailing zeros: 0.5 prints as "0.5" and 0.25 as "0.25".
            if (image != null && image.enabled && image.color.a < 1f) line.Append(" alpha=").Append(image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            // Printed unless r, g and b are all 1: a colour of (1, 0.5, 1) gives "rgb=1,0.5,1",
            // and pure white prints nothing.
            if (image != null && image.enabled && image.color.r + image.color.g + image.color.b < 3f) line.Append(" rgb=").Append(image.color.r.ToString("0.##", CultureInfo.InvariantCulture)).Append(',').Append(image.color.g.ToString("0.##", CultureInfo.InvariantCulture)).Append(',').Append(image.color.b.ToString("0.##", CultureInfo.InvariantCulture));
            if (image != null && image.enabled && image.type == Image.Type.Filled) line.Append(" fill=").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            var input = go.GetComponent<InputField>();
            if (input != null) line.Append(" input=\"").Append(input.text).Append('"');
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) line.Append(toggle.isOn ? " (on)" : " (off)");
            var selectable = go.GetComponent<Selectable>();
            // Every Selectable (buttons, toggles, sliders, input fields) is marked, and "<button
            // off>" shows one that is not interactable.
            if (selectable != null) line.Append(selectable.IsInteractable() ? " <button>" : " <button off>");
            var skeleton = go.GetComponent<SkeletonAnimation>();
            // The animation name is printed only when the skeleton reports itself valid.
            if (skeleton != null && skeleton.valid) line.Append(" anim=").Append(skeleton.AnimationName);
            var graphic = go.GetComponent<Graphic>();
            // Images are left out here because their alpha is already printed above; this covers
            // other graphics such as Text.
            if (graphic != null && !(graphic is Image) && graphic.enabled && graphic.color.a < 1f) line.Append(" alpha=").Append(graphic.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            var slider = go.GetComponent<Slider>();
            if (slider != null) line.Append(" value=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            var scroll = go.GetComponent<ScrollRect>();
            // Prints the vertical position when vertical scrolling is on, else the horizontal one.
            if (scroll != null) line.Append(" scroll=").Append((scroll.vertical ? scroll.verticalNormalizedPosition : scroll.horizontalNormalizedPosition).ToString("0.##", CultureInfo.InvariantCulture));
            var camera = go.GetComponent<Camera>();
            if (camera != null) line.Append(" rect=").Append(camera.rect);
            sb.AppendLine(line.ToString());
            // Children are printed after their parent in hierarchy order, one level deeper.
            foreach (Transform child in go.transform) Print(sb, child.gameObject, depth + 1);
        }
    }
}
