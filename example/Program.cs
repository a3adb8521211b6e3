using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds a scene, then reads commands from standard input, one a line.
///   Type.member [values]  set a field, or call a method as a button does (on the scene's component of
///                         that type, or on a static class such as StaticVariables)
///   wait S                run S seconds of frames
///   touch PHASE DX DY     one frame with one touch in that phase, moved by that delta
///   print Type.member     print a field's value
///   show                  print the scene: each object by path, on or off, and what it shows
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.FirstOrDefault() == "menu") Scenes.Menu();
        else if (args.FirstOrDefault() == "game") Scenes.Game();
        else
        {
            Console.WriteLine("usage: dotnet run --project example -- menu|game");
            return;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            if (words[0] == "wait" && words.Length == 2) Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "touch" && words.Length == 4) Host.Touch(Enum.Parse<TouchPhase>(words[1]), Number(words[2]), Number(words[3]));
            else if (words[0] == "show") Show();
            else if (words[0] == "print" && words.Length == 2) Member(words[1], null);
            else Member(words[0], words.Skip(1).ToArray());
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("error: " + e.InnerException.Message);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            Console.WriteLine("bad value: " + line);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static object Parse(string s, Type type) =>
        type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

    // Prints a field when values is null; else sets the field, or calls the method with that many arguments.
    static void Member(string name, string[] values)
    {
        var parts = name.Split('.');
        var type = parts.Length == 2 ? typeof(MenuHandler).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]) : null;
        if (type == null)
        {
            Console.WriteLine("unknown command or type: " + name);
            return;
        }
        var field = type.GetField(parts[1]);
        var method = type.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == values?.Length);
        var isStatic = field?.IsStatic ?? method?.IsStatic ?? true;
        var target = isStatic ? null : Host.Objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c);
        if (field == null && method == null || values == null && field == null)
            Console.WriteLine("unknown member: " + name);
        else if (!isStatic && target == null)
            Console.WriteLine("no " + type.Name + " in the scene");
        else if (values == null)
            Console.WriteLine(name + " = " + field.GetValue(target));
        else if (field != null && values.Length == 1)
            field.SetValue(target, Parse(values[0], field.FieldType));
        else if (method != null)
        {
            var result = method.Invoke(target, method.GetParameters().Select((p, i) => Parse(values[i], p.ParameterType)).ToArray());
            if (result != null) Console.WriteLine(result);
        }
        else
            Console.WriteLine("unknown member: " + name);
    }

    static void Show()
    {
        foreach (var root in Host.Objects.Where(o => !o.transform.parent))
        {
            Show(root.transform, root.name);
        }
        Console.WriteLine("scene asked for: " + (SceneManager.requested ?? "none"));
    }

    static void Show(Transform t, string path)
    {
        var g = t.gameObject;
        var line = path + (g.activeSelf ? " on" : " off");
        if (g.GetComponent<Text>() is Text text) line += " text=\"" + text.text + "\"";
        if (g.GetComponent<Image>() is Image image) line += " fill=" + image.fillAmount + (image.sprite ? " sprite=" + image.sprite.name : "");
        if (g.GetComponent<CanvasGroup>() is CanvasGroup group) line += " alpha=" + group.alpha;
        if (g.GetComponent<ScrollRect>() is ScrollRect scroll) line += " scroll=" + scroll.horizontalNormalizedPosition;
        if (!t.localScale.Equals(Vector3.one)) line += " scale=" + t.localScale;
        if (t.localPosition.x != 0) line += " x=" + t.localPosition.x;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
        }
    }
}
