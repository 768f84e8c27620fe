/*
 * Drives the game client from text commands, one line at a time. Start resets the frame loop,
 * registers every prefab, hooks outgoing sends into mSent and creates the GameManager, so it must
 * run before Execute. Execute hands each line to Run, which checks it against Tokens, resolves an
 * object path with Find and then clicks, sends keys or tilt, waits, injects a server message,
 * opens or prints pages, or calls a method through reflection with Convert and Format. Each
 * command's output is its echo lines followed by the sends it caused; an exception becomes one
 * error line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part (prefabs, frames, input, the screen printed) and the server's part
/// (prints what the client sends, delivers typed messages) for the game's scripts.
/// </summary>
public class Host
{
    /// <summary>
    /// DeclaredOnly makes each type give only its own methods, because Call walks the base types
    /// itself; without it inherited methods would be collected once per level.
    /// </summary>
    const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    /// <summary>
    /// Lets JSON tokens fill public fields as well as properties when Convert deserializes arrays
    /// and lists.
    /// </summary>
    static readonly JsonSerializerOptions JsonFields = new JsonSerializerOptions { IncludeFields = true };
    /// <summary>
    /// Word counts including the command word: "recv 3 5 {...}" needs 4 (command, cmd, subCmd,
    /// data). "show" needs only 1, so its path is optional.
    /// </summary>
    static readonly Dictionary<string, int> Tokens = new Dictionary<string, int>
    {
        { "click", 2 }, { "key", 2 }, { "tilt", 3 }, { "wait", 2 }, { "recv", 4 }, { "call", 3 }, { "open", 2 }, { "show", 1 },
    };

    // The send event is static: only the newest host listens to it.
    static Action<string> sSendHandler;
    readonly List<string> mSent = new List<string>();

    public void Start(string identifier = null)
    {
        PlayerLoop.Reset();
        Application.identifier = identifier ?? "com.valravik.poker";
        CommonPrefabs.Register();
        Game6TablePrefabs.Register();
        Game6PagePrefabs.Register();
        Game7Prefabs.Register();
        Game42Prefabs.Register();
        // Removes the previous host's handler first, so an older host's list stops collecting this
        // client's sends.
        if (sSendHandler != null)
        {
            NetCommon.OnSend -= sSendHandler;
        }
        sSendHandler = json => mSent.Add("send: " + json);
        NetCommon.OnSend += sSendHandler;
        var client = new GameObject("Client");
        client.AddComponent<GameManager>().Init();
    }

    /// <summary>Runs one command; returns its echo, then the sends it caused, one per line.</summary>
    public string Execute(string line)
    {
        // Only sends caused by this command are reported.
        mSent.Clear();
        var output = new List<string>();
        try
        {
            Run(line.Trim(), output);
        }
        catch (Exception e)
        {
            // Exceptions from a method run by Call arrive wrapped in TargetInvocationException;
            // unwrapping reports the type and message actually thrown.
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            output.Add("error: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
        // Sends are appended even after an error, so the ones caused before the failure still
        // show.
        output.AddRange(mSent);
        return string.Join("\n", output);
    }

    void Run(string line, List<string> output)
    {
        // Repeated spaces yield no empty words: "wait  2" splits into "wait" and "2".
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || !Tokens.TryGetValue(parts[0], out var needed))
        {
            output.Add("error: unknown command " + line);
            return;
        }
        if (parts.Length < needed)
        {
            // For example "tilt 1" has 2 words of the 3 needed, giving "tilt needs 2 argument(s)".
            output.Add("error: " + parts[0] + " needs " + (needed - 1) + " argument(s)");
            return;
        }
        GameObject target = null;
        // A bare "show" leaves target null and prints every root instead.
        if (parts[0] == "click" || parts[0] == "call" || (parts[0] == "show" && parts.Length > 1))
        {
            target = Find(parts[1]);
            if (target == null)
            {
                output.Add("error: no object " + parts[1]);
                return;
            }
        }
        switch (parts[0])
        {
            case "click":
                PlayerLoop.RunFrame(() =>
                {
                    var button = target.GetComponent<Button>();
                    // A missing, inactive or non-interactable button is reported as ignored, not
                    // clicked.
                    if (button != null && button.isActiveAndEnabled && button.interactable)
                    {
                        // The echo comes before Invoke, so if the handler throws, "clicked" still
                        // precedes the error line.
                        output.Add("clicked " + parts[1]);
                        button.onClick.Invoke();
                    }
                    else
                    {
                        output.Add("click ignored " + parts[1]);
                    }
                });
                break;
            case "key":
                // Key names are matched case-insensitively; an unknown name throws and is reported
                // as an error.
                Input.PressKey(Enum.Parse<KeyCode>(parts[1], true));
                output.Add("key " + parts[1]);
                PlayerLoop.RunFrame();
                break;
            case "tilt":
                // Parsed with the invariant culture, so "0.5" means one half whatever the
                // machine's locale; z is always 0.
                Input.acceleration = new Vector3(float.Parse(parts[1], Invariant), float.Parse(parts[2], Invariant), 0f);
                output.Add("tilt " + parts[1] + " " + parts[2]);
                PlayerLoop.RunFrame();
                break;
            case "wait":
                output.Add("wait " + parts[1]);
                PlayerLoop.Run(float.Parse(parts[1], Invariant));
                break;
            case "recv":
                var message = new NetMessage
                {
                    cmd = int.Parse(parts[1]),
                    gameid = LMMonoSingleton<GameManager>.GetInstance().CurGameId,
                    subCmd = int.Parse(parts[2]),
                    data = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)[3].Trim(),
                };
                output.Add("recv " + parts[1] + " " + parts[2]);
                NetCommon.Receive(JsonUtility.ToJson(message));
                PlayerLoop.RunFrame();
                break;
            case "call":
                // Arguments are the words after the command, the path and the method name.
                output.Add(Call(target, parts[2], parts.Skip(3).ToArray()));
                break;
            case "open":
                var page = GameCommon.OpenUI(parts[1], false);
                output.Add(page != null ? "opened " + PathOf(page.transform) : "error: no page " + parts[1]);
                break;
            case "show":
                foreach (var top in target != null ? new[] { target.transform } : Roots())
                {
                    if (top.gameObject.activeInHierarchy)
                    {
                        Show(top, PathOf(top), output);
                    }
                }
                // After the tree, lists UIRoot's active children; with no UIRoot the line is just
                // "pages: ".
                var uiRoot = Roots().FirstOrDefault(t => t.name == "UIRoot");
                var pages = uiRoot == null ? new string[0] : Children(uiRoot).Where(t => t.gameObject.activeSelf).Select(t => t.name);
                output.Add("pages: " + string.Join(", ", pages));
                break;
        }
    }

    static IEnumerable<Transform> Roots()
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            yield return t.GetChild(i);
        }
    }

    // At each step the active object of that name comes first: a page closed and opened again in
    // one frame keeps its closed copy until the frame's end.
    static GameObject Find(string path)
    {
        IEnumerable<Transform> level = Roots();
        Transform found = null;
        foreach (var name in path.Split('/'))
        {
            // OrderBy on !activeSelf puts active matches first, since false sorts before true.
            found = level.Where(t => t.name == name).OrderBy(t => !t.gameObject.activeSelf).FirstOrDefault();
            if (found == null)
            {
                return null;
            }
            // The method group binds the current transform, so reassigning found in the next step
            // does not change this level.
            level = Enumerable.Range(0, found.childCount).Select(found.GetChild);
        }
        return found.gameObject;
    }

    static string PathOf(Transform t)
    {
        // Builds the path from the root down, e.g. "UIRoot/Page/Button", the same form Find
        // accepts.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static void Show(Transform t, string path, List<string> output)
    {
        foreach (var component in t.GetComponents<Component>())
        {
            if (component is Text text && text.enabled)
            {
                output.Add(path + " text: " + (text.text ?? "").Replace("\n", "\\n"));
            }
            else if (component is Image image && image.enabled)
            {
                // Fill is printed only when not full, with at most two decimals: 0.333 prints "
                // fill 0.33".
                var fill = image.fillAmount != 1f ? " fill " + image.fillAmount.ToString("0.##", Invariant) : "";
                output.Add(path + " image: " + (image.sprite != null ? image.sprite.name : "none") + fill);
            }
            else if (component is AudioSource audio && audio.isPlaying)
            {
                output.Add(path + " audio: " + (audio.clip != null ? audio.clip.name : "none"));
            }
        }
        // Only children active by their own flag are followed; the top object was checked with
        // activeInHierarchy by the caller.
        foreach (var child in Children(t).Where(c => c.gameObject.activeSelf))
        {
            Show(child, path + "/" + child.name, output);
        }
    }

    /// <summary>Calls the method of that name on one of the object's components, the overload by argument count.</summary>
    static string Call(GameObject target, string name, string[] args)
    {
        // The first component, in GetComponents order, that has a fitting method wins; the others
        // are not tried.
        foreach (var component in target.GetComponents<Component>())
        {
            var methods = new List<MethodInfo>();
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                methods.AddRange(type.GetMethods(AnyMethod).Where(m => m.Name == name && Fits(m, args.Length)));
            }
            // An exact parameter count is preferred: with Show(int) and Show(int, bool = false),
            // one argument picks Show(int). Otherwise the first fit is taken, and derived types
            // come first.
            var method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? methods.FirstOrDefault();
            if (method == null)
            {
                continue;
            }
            var parameters = method.GetParameters();
            // Omitted optional parameters get Type.Missing, which Invoke replaces with their
            // default values.
            var values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : Type.Missing).ToArray();
            var result = method.Invoke(method.IsStatic ? null : component, values);
            var echo = "called " + component.GetType().Name + "." + name;
            // A returned IEnumerator on a MonoBehaviour is started as a coroutine, and no value is
            // echoed.
            if (result is IEnumerator routine && component is MonoBehaviour behaviour)
            {
                behaviour.StartCoroutine(routine);
                return echo;
            }
            return method.ReturnType == typeof(void) ? echo : echo + " = " + Format(result);
        }
        return "error: no method " + name + " with " + args.Length + " argument(s) on " + PathOf(target.transform);
    }

    static bool Fits(MethodInfo method, int count)
    {
        var parameters = method.GetParameters();
        // One argument fits (int a, bool b = true) but not (int a, bool b): every parameter past
        // the given count must be optional.
        return count <= parameters.Length && parameters.Skip(count).All(p => p.IsOptional);
    }

    /// <summary>
    /// A token as the parameter's type: numbers, bools, strings, enums by name, "null"; objects
    /// by path (arrays of them comma-separated); arrays and classes as JSON; for an object
    /// parameter, "TypeName:{json}" or a plain number, bool or string.
    /// </summary>
    static object Convert(string token, Type type)
    {
        // "null" is only taken literally for reference types; for a value type it falls through to
        // parsing and fails there.
        if (token == "null" && !type.IsValueType)
        {
            return null;
        }
        if (type == typeof(string))
        {
            return token;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, token, true);
        }
        if (type.IsPrimitive)
        {
            return System.Convert.ChangeType(token, type, Invariant);
        }
        if (type == typeof(GameObject))
        {
            return Find(token) ?? throw new ArgumentException("no object " + token);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(token)?.GetComponent(type) ?? throw new ArgumentException("no " + type.Name + " at " + token);
        }
        if (type.IsArray && (type.GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(type.GetElementType())))
        {
            // Comma-separated paths: "A/B,C" gives a two-element array, each element resolved like
            // a single object.
            var items = token.Split(',');
            var array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                array.SetValue(Convert(items[i], type.GetElementType()), i);
            }
            return array;
        }
        if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
        {
            return JsonSerializer.Deserialize(token, type, JsonFields);
        }
        if (type == typeof(object))
        {
            // colon > 0 requires a non-empty type name, and Substring(colon + 1) keeps the brace:
            // "Foo:{\"x\":1}" gives type Foo and JSON {"x":1}.
            var colon = token.IndexOf(":{", StringComparison.Ordinal);
            if (colon > 0)
            {
                var typeName = token.Substring(0, colon);
                var named = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.FullName == typeName || t.Name == typeName)
                    ?? throw new ArgumentException("no type " + typeName);
                return JsonUtility.FromJson(token.Substring(colon + 1), named);
            }
            if (long.TryParse(token, NumberStyles.Integer, Invariant, out var l))
            {
                // Integers that fit are boxed as int and larger ones as long: "5000000000" stays
                // long.
                return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
            }
            if (float.TryParse(token, NumberStyles.Float, Invariant, out var f))
            {
                return f;
            }
            // A token that is no number is tried as a bool, and otherwise passed as the plain
            // string.
            return bool.TryParse(token, out var b) ? b : token;
        }
        return JsonUtility.FromJson(token, type);
    }

    /// <summary>
    /// The order of cases matters. A string is also IEnumerable and must be caught first. A
    /// destroyed Unity object compares equal to null and prints "null". Numbers use the invariant
    /// culture, collections are formatted element by element, and anything else prints as JSON.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        string or bool => value.ToString(),
        Object unityObject => unityObject != null ? unityObject.name : "null",
        IFormattable formattable => formattable.ToString(null, Invariant),
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => JsonUtility.ToJson(value),
    };
}
