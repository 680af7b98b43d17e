// Starts the game and takes the player's taps as typed commands, one a line, until the input ends:
//   wait <seconds>                 runs the game that long, 60 frames a second
//   <Script>.<method> [argument]   a tap on a button wired to that handler
//   slide <object> <value>         drags the slider on that object
//   show                           the screen as text
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            try { Console.Out.Write(Command(line)); }
            catch (Exception e) { Engine.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }
        return 0;
    }

    /// <summary>Carries out one command; returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "show") return Show();
        if (words[0] == "wait" && words.Length == 2)
        {
            // Real seconds, as on a phone: each frame waits for its 1/60 s of the clock.
            int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime);
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= frames; i++)
            {
                Engine.Frame();
                TimeSpan due = TimeSpan.FromSeconds(i * Engine.FrameTime);
                if (clock.Elapsed < due) Thread.Sleep(due - clock.Elapsed);
            }
            return "";
        }
        if (words[0] == "slide" && words.Length == 3)
        {
            GameObject go = Find(words[1]);
            Slider slider = go == null ? null : go.GetComponent<Slider>();
            if (slider == null) return "No slider on an active object named " + words[1] + "\n";
            slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
            return "";
        }
        int dot = words[0].IndexOf('.');
        if (dot < 0) return "Unknown command: " + line + "\n";
        return Tap(words[0].Substring(0, dot), words[0].Substring(dot + 1), line.Substring(words[0].Length).Trim());
    }

    static string Tap(string scriptName, string methodName, string argument)
    {
        Type type = typeof(PlayUi).Assembly.GetType(scriptName);
        MonoBehaviour script = null;
        if (type != null)
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy && go.GetComponent(type) is MonoBehaviour mb) { script = mb; break; }
        if (script == null) return "No script " + scriptName + " on an active object\n";
        MethodInfo method = null;
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            if (m.Name == methodName && m.GetParameters().Length == (argument.Length > 0 ? 1 : 0)) method = m;
        if (method == null) return "No method " + methodName + " on " + scriptName + "\n";
        object[] args = argument.Length > 0
            ? new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) }
            : new object[0];
        try { method.Invoke(script, args); }
        catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        return "";
    }

    static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.Objects)
            if (go.activeInHierarchy && go.name == name) return go;
        return null;
    }

    /// <summary>A line for each active object: its name, then its text, slider value or image fill.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("== " + Engine.ActiveScene + " ==\n");
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            sb.Append(go.name);
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            Image image = go.GetComponent<Image>();
            if ((text != null && !text.enabled) || (image != null && !image.enabled)) sb.Append(": (off)");
            else if (text != null) sb.Append(": ").Append(text.text.Replace("\n", "\\n"));
            else if (slider != null) sb.Append(": ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            else if (image != null) sb.Append(": ").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            sb.Append('\n');
        }
        return sb.ToString();
    }
}
