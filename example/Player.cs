/*
 * Drives the game from typed commands: each line given to Run becomes pointer, touch or key input
 * on Engine and is advanced by frames or seconds, while engine events (scene loads, clip starts,
 * opened URLs and log lines) are echoed to the writer. Pointer commands name objects. ScreenPoint
 * turns a name into a screen point through the enabled cameras, and Aim, Press and Glide set
 * Engine.Pointer and Engine.Pressed, running Engine.Frame once per step. The constructor assigns
 * Engine's callbacks, so a later Player replaces them. show and pref print state without advancing
 * time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
    // Turns typed commands into a player's input and time, and prints what a player would see and hear.
    public class Player
    {
        /// <summary>
        /// Number of frames a glide takes, one Engine.Frame per step, so a move or drag spans this
        /// many frames whatever the distance.
        /// </summary>
        const int GlideFrames = 12;
        readonly TextWriter output;
        /// <summary>
        /// Last line passed to Log, kept so a run of identical log lines prints once.
        /// </summary>
        string lastLog;

        public Player(TextWriter output)
        {
            this.output = output;
            Engine.SceneLoaded = name => output.WriteLine("scene " + name);
            // A clip started while AudioListener.volume is exactly 0 is still reported, with "
            // (muted)" appended.
            Engine.ClipStarted = (source, clip) => output.WriteLine("clip " + clip.name + (AudioListener.volume == 0 ? " (muted)" : ""));
            Engine.UrlOpened = url => output.WriteLine("url " + url);
            Engine.Logged = Log;
        }

        void Log(string line)
        {
            if (line != lastLog) output.WriteLine("log " + line);
            lastLog = line;
        }

        public void Run(string command)
        {
            // Splits on spaces and drops empty parts, so repeated spaces between words are
            // ignored; a blank line, or one whose first word starts with #, is skipped.
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            string arg = words.Length > 1 ? words[1] : null;
            // rest is everything after the command word, trimmed, so names containing spaces reach
            // tap, press, move and show whole; drag and touch read single words instead.
            string rest = words.Length > 1 ? command.Trim().Substring(words[0].Length).Trim() : null;
            switch (words[0])
            {
                case "tap":
                    // Each Press runs one frame, so a tap is a down frame then an up frame at the
                    // aimed point; if the object is not on screen nothing is pressed.
                    if (Aim(rest)) { Press(true); Press(false); }
                    break;
                case "press":
                    if (Aim(rest)) Press(true);
                    break;
                case "move":
                    // Two numbers are taken as a screen point in pixels, e.g. move 100 50;
                    // otherwise the rest is an object name. The button state is left alone, so a
                    // move after press drags.
                    if (words.Length > 2) Glide(new Vector3(Number(words[1]), Number(words[2]), 0));
                    else if (ScreenPoint(rest) is Vector3 point) Glide(point);
                    break;
                case "release":
                    Press(false);
                    break;
                case "drag":
                    // Aim runs before the target lookup, so if the target is off screen the
                    // pointer has already moved to the first object but nothing is pressed. The
                    // glide ends with the button still down until a release.
                    if (words.Length > 2 && Aim(arg) && ScreenPoint(words[2]) is Vector3 target)
                    {
                        Press(true);
                        Glide(target);
                    }
                    break;
                case "touch":
                    if (words.Length > 2 && ScreenPoint(arg) is Vector3 touch)
                    {
                        // The touch is held for the given seconds of engine time, then cleared and
                        // one more frame run so scripts see it end.
                        Engine.Touches.Add(touch);
                        Engine.Run(Number(words[2]));
                        Engine.Touches.Clear();
                        Engine.Frame();
                    }
                    break;
                case "key":
                    // Parsing ignores case; IsDefined rejects text, such as a number, that parses
                    // but names no KeyCode value.
                    if (!Enum.TryParse(arg, true, out KeyCode key) || !Enum.IsDefined(key)) { output.WriteLine("unknown key: " + arg); break; }
                    Engine.PressKey(key);
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.Run(Number(arg));
                    break;
                case "show":
                    output.WriteLine(Show(rest));
                    break;
                case "pref":
                    // A missing key prints (none); a non-zero float reading is printed in
                    // invariant culture, otherwise the int reading is printed.
                    output.WriteLine(arg + " = " + (!PlayerPrefs.HasKey(arg) ? "(none)" : PlayerPrefs.GetFloat(arg) != 0 ? PlayerPrefs.GetFloat(arg).ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetInt(arg).ToString()));
                    break;
                default:
                    output.WriteLine("unknown command: " + command);
                    break;
            }
        }

        /// <summary>
        /// Invariant culture makes the dot the decimal separator on any machine; text that is
        /// missing or not a number throws out of Run.
        /// </summary>
        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static void Press(bool down)
        {
            // One frame per change, so scripts polling the button see the down or up edge.
            Engine.Pressed = down;
            Engine.Frame();
        }

        bool Aim(string name)
        {
            // A held button is released first, on its own frame, so the coming press is a fresh
            // down rather than a drag.
            if (Engine.Pressed) Press(false);
            // When the name is not on screen the pointer stays where it was and the caller presses
            // nothing.
            if (ScreenPoint(name) is not Vector3 point) return false;
            Engine.Pointer = point;
            return true;
        }

        static void Glide(Vector3 target)
        {
            var start = Engine.Pointer;
            for (int i = 1; i <= GlideFrames; i++)
            {
                // Steps from i = 1, so the first frame already moves 1/12 of the way and the
                // twelfth lands exactly on the target: from (0,0) to (120,0) goes 10, 20, up to
                // 120.
                Engine.Pointer = Vector3.Lerp(start, target, i / (float)GlideFrames);
                Engine.Frame();
            }
        }

        // An object by name, the active one first (inactive ones too, for show).
        public static GameObject Find(string name) =>
            Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();

        // Where a player taps to reach the object: through the top camera whose ray hits it there, else where it shows.
        Vector3? ScreenPoint(string name)
        {
            Vector3? shown = null;
            // Enabled cameras on active objects, highest depth first, so the topmost camera that
            // shows the object is tried first.
            var cameras = Engine.Objects.Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).OrderByDescending(c => c.depth).ToList();
            foreach (var target in Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToList())
            {
                foreach (var camera in cameras)
                {
                    // At 60 pixels per unit, an object 2 units right and 1 up from a camera lands
                    // 120 pixels right and 60 up from the screen centre.
                    var point = camera.WorldToScreenPoint(target.transform.position);
                    if (point.x < 0 || point.x >= Screen.width || point.y < 0 || point.y >= Screen.height) continue;
                    point.z = 0;
                    // A ray through that pixel must hit this object's own collider; the first
                    // camera and object for which it does give the result at once.
                    if (Physics.Raycast(camera.ScreenPointToRay(point), out RaycastHit hit) && hit.collider.gameObject == target) return point;
                    // Otherwise the first on-screen point is kept as a fallback, for objects
                    // behind another collider or with none.
                    shown ??= point;
                }
            }
            if (shown == null) output.WriteLine(name + " is not on screen");
            return shown;
        }

        static string Show(string name)
        {
            // Find prefers an active object, so an inactive one is reported only when no active
            // one has the name.
            var o = Find(name);
            if (o == null) return name + ": none";
            var t = o.transform;
            var line = $"{name}: {(o.activeInHierarchy ? "active" : "inactive")} at {t.position} scale {t.localScale}";
            if (o.GetComponent<TextMesh>() is TextMesh text) line += $" text \"{text.text}\" colour {text.color}";
            if (o.GetComponent<Renderer>() is Renderer renderer && renderer.sharedMaterial != null)
                line += $" material {renderer.sharedMaterial.name} colour {renderer.sharedMaterial.color}" +
                        (renderer.sharedMaterial.mainTexture != null ? " texture " + renderer.sharedMaterial.mainTexture.name : "") +
                        (renderer.enabled ? "" : " hidden");
            if (o.GetComponent<Collider>() is Collider collider) line += " collider " + (collider.enabled ? "on" : "off");
            if (o.GetComponent<ParticleSystem>() is ParticleSystem particle) line += particle.isPlaying ? " playing" : " stopped";
            if (o.GetComponent<MeshFilter>() is MeshFilter filter && filter.mesh != null) line += " mesh " + filter.mesh.name;
            if (o.GetComponent<Animator>() is Animator animator) line += " animator " + animator;
            return line;
        }
    }
}
