/*
 * Runs the game's scenes as a console program. The scene builders are registered, the main menu is
 * loaded and one frame is stepped; then each line of standard input is parsed as a command,
 * carried out and followed by a frame. A command either prints every object, steps frames, fakes a
 * swipe, sets a public static field, or calls a method named Type.member through reflection.
 * Member and Value turn the typed words into members and arguments. The engine's static object
 * list and clock carry all state, so each command sees what the previous ones left.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the main menu, then hands in a player's commands from standard input, one a line,
/// and runs a frame after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is a thirtieth of a second, and wait converts seconds to frames with it: wait 1
    /// steps 30 frames and wait 0.5 steps 15.
    /// </summary>
    const float Frame = 1f / 30;

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        // This first frame gives the new scene's behaviours their Awake and Start before any
        // command is read.
        Engine.Step(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Splitting with a count of 2 keeps everything after the first space as one
                // argument, so 'set GeneralSettings.W1Name Far North' keeps the space in the
                // value.
                Run(line.Trim().Split(' ', 2));
                Engine.Step(Frame);
            }
            catch (Exception exception)
            {
                // Reflection wraps an exception thrown inside an invoked method, so the inner one
                // carries the useful message; a failed command also skips its frame.
                Console.WriteLine("Can't do '" + line + "': " + (exception.InnerException ?? exception).Message);
            }
        }
    }

    static void Run(string[] words)
    {
        // A command without an argument gets null, which the parsers turn into an exception that
        // Main reports.
        string argument = words.Length > 1 ? words[1] : null;
        if (words[0] == "show")
            Show();
        else if (words[0] == "wait")
            for (int frame = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Frame); frame > 0; --frame)
                Engine.Step(Frame);
        else if (words[0] == "drag")
            Drag(float.Parse(argument, CultureInfo.InvariantCulture));
        else if (words[0] == "set")
        {
            string[] setting = argument.Split(' ', 2);
            // Only public static fields can be set, so a value can be set with no object in the
            // scene.
            FieldInfo field = Member(setting[0], (type, name) => type.GetField(name, BindingFlags.Public | BindingFlags.Static));
            field.SetValue(null, Value(field.FieldType, setting.Length > 1 ? setting[1] : null));
        }
        else
        {
            MethodInfo method = Member(words[0], (type, name) => type.GetMethod(name));
            // The conditional binds looser than ??, so only an instance method can reach the
            // throw; its target is the first component of the declaring type on any object, in
            // creation order, active or not.
            object target = method.IsStatic ? null : Engine.Objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(method.DeclaringType.IsInstanceOfType)
                ?? throw new ArgumentException("no " + method.DeclaringType.Name + " in this scene");
            ParameterInfo[] parameters = method.GetParameters();
            // At most one argument is passed: the whole rest of the line, converted for the first
            // parameter.
            method.Invoke(target, parameters.Length == 0 ? null : new[] { Value(parameters[0].ParameterType, argument) });
        }
    }

    /// <summary>A member of the game's type, named as Type.member.</summary>
    static T Member<T>(string dotted, Func<Type, string, T> find) where T : MemberInfo
    {
        // The command must be exactly Type.member, as in 'MenuManager.ShowMenu'; a bare word or
        // three parts gives null and the exception below.
        string[] names = dotted.Split('.');
        // Types are looked up by full name in the assembly that holds the game's scripts.
        Type type = typeof(MenuManager).Assembly.GetType(names[0]);
        return (names.Length == 2 && type != null ? find(type, names[1]) : null) ?? throw new ArgumentException("no such command or name");
    }

    /// <summary>An argument as the parameter's type takes it: an int, a bool, a string, ints, or an object's name.</summary>
    static object Value(Type type, string text)
    {
        if (type == typeof(int))
            return int.Parse(text);
        if (type == typeof(bool))
            return bool.Parse(text);
        if (type == typeof(string))
            return text == "\"\"" ? "" : text;
        if (type == typeof(int[]))
            return Array.ConvertAll(text.Split(','), int.Parse);
        // Any other type is read as an object's name, found by the first match in creation order,
        // inactive objects included, unlike GameObject.Find.
        GameObject named = Engine.Objects.Find(o => o.name == text) ?? throw new ArgumentException("no object named " + text);
        if (type == typeof(GameObject))
            return named;
        return named.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? throw new ArgumentException("no " + type.Name + " on " + text);
    }

    /// <summary>A press at x 0 on the world picker's swipe area, then a drag to x dx.</summary>
    public static void Drag(float dx)
    {
        // GameObject.Find skips inactive objects, so this fails unless the level picker is open.
        GameObject area = GameObject.Find("WorldsHolder") ?? throw new ArgumentException("no world picker shown");
        // The press is sent at x 0 and the drag at x dx, so dx is the whole swipe distance,
        // negative to the left.
        UnityEngine.Input.mousePosition = new Vector3();
        area.SendMessage("OnMouseDown");
        UnityEngine.Input.mousePosition = new Vector3 { x = dx };
        area.SendMessage("OnMouseDrag");
    }

    static void Show()
    {
        // Objects print in creation order, one line each, with a part for each component kind
        // listed below; other components add nothing.
        foreach (GameObject gameObject in Engine.Objects)
        {
            List<string> parts = new List<string> { gameObject.name, gameObject.activeSelf ? "active" : "inactive" };
            foreach (Component component in gameObject.GetComponents<Component>())
                if (component is Text text)
                    parts.Add("text \"" + text.text + "\"");
                else if (component is Button button)
                    parts.Add((button.interactable ? "interactable" : "not interactable") + (button.image.sprite ? " sprite " + button.image.sprite.name : ""));
                else if (component is Animator animator)
                    parts.AddRange(animator.parameters.Select(parameter => parameter.Key + " " + parameter.Value));
                else if (component is Animation animation)
                    parts.AddRange(animation.Playing().Select(clip => "playing " + clip));
                else if (component is AudioSource audio && audio.isPlaying || component is ParticleSystem particles && particles.isPlaying)
                    parts.Add("playing");
            Console.WriteLine(string.Join(", ", parts));
        }
    }
}
