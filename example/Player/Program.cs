// The Player: starts the time service and the game, then steps frames of 1/30 s and reads typed
// commands between them (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads one command per input line and plays it against the running game, with simulated frames
/// stepped between commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The time service lives for the whole session and is disposed only after the prefs are
        // saved, because the game's Timer is pointed at its Url.
        using (TimeService time = new TimeService())
        {
            // With no first argument the saves come from "player.prefs". "android" is looked for
            // in every argument, so a lone "android" also becomes the prefs file name.
            Scenes.Start(args.Length > 0 ? args[0] : "player.prefs", time.Url);
            if (args.Contains("android"))
                Application.platform = RuntimePlatform.Android;
            // 0.1 s is three frames, enough for the start scene, which loads on the next frame, to
            // be built.
            Scenes.Wait(0.1f);
            string line;
            // Stops at end of input, or as soon as Application.isQuitting is true, such as after a
            // quit command.
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            {
                try
                {
                    // Gives at most four tokens, so with "call" the fourth keeps the rest of the
                    // line, spaces included, as the argument.
                    Run(line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    // Methods run by "call" through reflection have their own exception wrapped in
                    // TargetInvocationException, and unwrapping one level prints the real message.
                    // Any failure is only reported, and the loop keeps reading.
                    Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
                }
            }
            // Prefs are saved once, after the loop, whether it ended by quit or by end of input.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Commands that end with break then step one frame. wait, where, show, quit and the usage text
    /// return without stepping. A missing argument throws IndexOutOfRangeException, which Main
    /// reports.
    /// </summary>
    private static void Run(string[] c)
    {
        switch (c.Length == 0 ? "" : c[0])
        {
            case "wait":
                Scenes.Wait(float.Parse(c[1]));
                return;
            case "call":
                string[] member = c[2].Split('.');
                // The component is matched by its short type name, and First throws if the object
                // has none.
                MonoBehaviour target = Get(c[1]).GetComponents<MonoBehaviour>().First(b => b.GetType().Name == member[0]);
                // Overloads are told apart only by parameter count: one when an argument is given,
                // none otherwise. The first method with that name and count wins.
                MethodInfo m = target.GetType().GetMethods().First(x => x.Name == member[1] && x.GetParameters().Length == (c.Length > 3 ? 1 : 0));
                // The text argument is converted to the parameter's type, so "3" reaches an int
                // parameter as 3.
                m.Invoke(target, c.Length > 3 ? new[] { Convert.ChangeType(c[3], m.GetParameters()[0].ParameterType) } : null);
                break;
            case "click":
                Button button = Get(c[1]).GetComponent<Button>();
                // As with a real press, an inactive or disabled button ignores the click, yet a
                // frame still passes.
                if (button.gameObject.activeInHierarchy && button.enabled)
                    button.onClick.Invoke();
                break;
            case "drag":
                GameObject dragged = Get(c[1]);
                // Begin and end drag events bracket the position change, so drag handlers on the
                // object see a whole drag that ends at the new position.
                foreach (IBeginDragHandler h in dragged.GetComponents<IBeginDragHandler>())
                    h.OnBeginDrag(new PointerEventData());
                dragged.GetComponent<ScrollRect>().horizontalNormalizedPosition = float.Parse(c[2]);
                foreach (IEndDragHandler h in dragged.GetComponents<IEndDragHandler>())
                    h.OnEndDrag(new PointerEventData());
                break;
            case "hit":
                GameObject other = Get(c[3]);
                // Messages starting with OnCollision get a Collision2D made from the other object.
                // Any other message, such as a trigger message, gets the other object's
                // Collider2D.
                Get(c[1]).SendMessage(c[2], c[2].StartsWith("OnCollision") ? new Collision2D(other) : (object)other.GetComponent<Collider2D>());
                break;
            case "move":
                // Z stays 0.
                Get(c[1]).transform.position = new Vector3(float.Parse(c[2]), float.Parse(c[3]));
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(c[1]));
                break;
            case "where":
                Transform at = Get(c[1]).transform;
                // Prints the position, then one line per WheelJoint2D on the object with the motor
                // on or off, its speed and its max torque. A car body built by Scenes has two
                // joints.
                Console.WriteLine(at.position.x + " " + at.position.y);
                foreach (WheelJoint2D j in at.GetComponents<WheelJoint2D>())
                    Console.WriteLine("motor " + (j.useMotor ? "on " : "off ") + j.motor.motorSpeed + " " + j.motor.maxMotorTorque);
                return;
            case "show":
                foreach (GameObject root in Engine.Roots)
                    Show(root, "");
                return;
            case "quit":
                Application.Quit();
                return;
            default:
                // An empty line lands here too, since it maps to "".
                Console.WriteLine("commands: wait SECONDS | call PATH COMPONENT.METHOD [ARG] | click PATH | drag PATH POSITION | hit PATH MESSAGE OTHERPATH | move PATH X Y | where PATH | key KEYCODE | show | quit");
                return;
        }
        // One 1/30 s frame lets the engine react before the next command.
        Scenes.Wait(1f / 30f);
    }

    private static GameObject Get(string path)
    {
        // Throws with the path, so the error line names the missing object.
        return Scenes.Find(path) ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>Active objects with their texts, slider values, image fills and alphas below 1 and grey images.</summary>
    private static void Show(GameObject go, string indent)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!go.activeInHierarchy)
            return;
        string text = go.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : "";
        string slider = go.GetComponent<Slider>() is Slider s ? " [" + s.value + "/" + s.maxValue + "]" : "";
        Image image = go.GetComponent<Image>();
        string fill = image != null && image.fillAmount < 1 ? " fill " + image.fillAmount : "";
        string alpha = image != null && image.color.a < 1 ? " alpha " + image.color.a : "";
        // The colour must match exactly, so a grey with a different alpha is not marked.
        string grey = image != null && image.color.Equals(Color.grey) ? " grey" : "";
        Console.WriteLine(indent + go.name + text + slider + fill + alpha + grey);
        // Each level of nesting adds two more spaces.
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
