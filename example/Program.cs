// The host's part, done by Unity and NGUI in the real game: loads the level select, then reads
// typed lines. `wait N` runs N frames; any other line, `name [argument]`, presses the button whose
// handler has that name. A status line follows each line.
using System;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("lvlgame");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (words.Length == 0) continue;
            if (words[0] == "wait")
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
            else if (!Press(words[0], words.Length > 1 ? words[1] : null))
                Console.WriteLine($"no behaviour in {Application.loadedLevelName} has '{words[0]}'");
            Console.WriteLine(Status());
        }
    }

    /// <summary>Calls the public method of that name on the first behaviour of the scene that has
    /// it, as an NGUI button does.</summary>
    static bool Press(string name, string argument)
    {
        var types = argument == null ? Type.EmptyTypes : new[] { typeof(string) };
        foreach (var b in Engine.objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()))
        {
            var method = b.GetType().GetMethod(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly, types);
            if (method == null) continue;
            method.Invoke(b, argument == null ? null : new object[] { argument });
            return true;
        }
        return false;
    }

    static string Status()
    {
        var scene = Application.loadedLevelName;
        var loading = Object.FindObjectOfType<codemangerloadng>();
        if (loading != null)
            return $"{scene}: loading {loading.loading.value:0.00}, tip {Array.FindIndex(loading.helpp, h => h.activeSelf) + 1} shown";
        var m = Object.FindObjectOfType<codemanger>();
        if (m == null) return scene;
        var p = Object.FindObjectOfType<codeplayer>();
        return $"{scene}: life {m.life.text} gold {m.gold.text} time {m.time.text} player at {(Vector2)p.transform.position}"
            + $" pause {m.bangpause.activeSelf} lose {m.banglose.activeSelf} win {m.bangwin.activeSelf} sword level {p.lvlsword}";
    }
}
