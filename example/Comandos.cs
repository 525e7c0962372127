// The user's side of the host: typed commands for clicks, typing, Inspector values and the screen,
// each followed by frames until no coroutine waits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one typed line into an action on the running scene, then runs frames so the action's
/// effects settle. The show command prints the scene with paths that can be typed back into the
/// other commands.
/// </summary>
public static class Comandos
{
    public const string Ayuda = "click PATH | type PATH TEXT | set PATH Component.member VALUE | screen W H DPI | edit | play | show";

    public static void Ejecutar(string linea)
    {
        // Words are split on single spaces. Commands that take free text read the raw line again
        // through Resto, so the spaces inside that text are kept.
        string[] partes = linea.Trim().Split(' ');
        // Any failure in a command, such as a bad path, a failed parse or a missing component, is
        // printed together with the line. The host keeps running, and frames still run afterwards.
        try
        {
            switch (partes[0])
            {
                case "click":
                    GameObject go = Alcanzable(Resto(linea, 1));
                    // When an object has both a Button and a Toggle, the Button wins. A Toggle is
                    // flipped, not set to a given value.
                    if (go.GetComponent<Button>() != null) go.GetComponent<Button>().onClick.Invoke();
                    else if (go.GetComponent<Toggle>() != null) go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;
                    else throw new ArgumentException("no Button or Toggle there");
                    break;
                case "type":
                    // Here the path is one word. The text is everything after it, spaces included,
                    // and it replaces the field's whole text.
                    Alcanzable(partes[1]).GetComponent<InputField>().text = Resto(linea, 2);
                    break;
                case "set":
                    Asignar(Buscar(partes[1]), partes[2], Resto(linea, 3));
                    break;
                case "screen":
                    Screen.width = int.Parse(partes[1]);
                    Screen.height = int.Parse(partes[2]);
                    // The dpi is parsed with the invariant culture, so "160.5" always reads the
                    // dot as a decimal point.
                    Screen.dpi = float.Parse(partes[3], CultureInfo.InvariantCulture);
                    break;
                case "edit":
                case "play":
                    // edit and play share one case: play makes Application.isPlaying true and edit
                    // makes it false.
                    Application.isPlaying = partes[0] == "play";
                    break;
                case "show":
                    Console.Write(Mostrar());
                    break;
                default:
                    // An unknown word prints the help and returns before Correr, so no frame runs.
                    Console.WriteLine(Ayuda);
                    return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Cannot " + linea.Trim() + ": " + e.Message);
        }
        Correr();
    }

    /// <summary>Runs frames until no coroutine waits, at least one.</summary>
    public static void Correr()
    {
        Engine.Frame();
        while (Engine.Busy)
        {
            // While some coroutine still waits, for example on a web request, the thread sleeps a
            // millisecond between frames.
            Thread.Sleep(1);
            Engine.Frame();
        }
    }

    // The words after the first n, as typed (may be empty).
    static string Resto(string linea, int n)
    {
        // For example, "type A/B hello world" with n = 2 splits into "type", "A/B" and "hello
        // world", and the result is "hello world". With fewer words the result is empty.
        string[] partes = linea.TrimStart().Split(' ', n + 1);
        return partes.Length > n ? partes[n] : string.Empty;
    }

    /// <summary>Names from a scene root joined by '/'; "#N" is the N-th child.</summary>
    public static GameObject Buscar(string ruta)
    {
        var nivel = Engine.Roots.ToList();
        Transform actual = null;
        foreach (string parte in ruta.Split('/'))
        {
            // A name picks the first sibling that has it. "#2" picks the third sibling in order,
            // which matches the "#N" that Segmento prints. Inactive objects are found too, which
            // is how set reaches hidden templates.
            actual = parte.StartsWith("#") ? nivel[int.Parse(parte.Substring(1))] : nivel.FirstOrDefault(t => t.name == parte);
            // An index that is too large, or a "#N" whose N is not a number, throws before this
            // check. Ejecutar reports either one.
            if (actual == null) throw new ArgumentException("no object " + parte + " in " + ruta);
            nivel = actual.children;
        }
        return actual.gameObject;
    }

    // What a user can press: a shown object.
    static GameObject Alcanzable(string ruta)
    {
        GameObject go = Buscar(ruta);
        // activeInHierarchy is false when the object or any of its parents is inactive, so nothing
        // inside a hidden panel can be clicked or typed into.
        if (!go.activeInHierarchy) throw new ArgumentException("it is not shown");
        return go;
    }

    static void Asignar(GameObject go, string miembro, string valor)
    {
        string[] nombres = miembro.Split('.');
        // The component's exact type name must match; a base type's name does not. When no
        // component matches, First throws.
        Component c = go.components.First(x => x.GetType().Name == nombres[0]);
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo campo = null;
        // Fields are looked up the whole base chain, so private fields declared in a base class
        // are found. A field wins over a property with the same name.
        for (Type t = c.GetType(); campo == null && t != null; t = t.BaseType) campo = t.GetField(nombres[1], flags);
        PropertyInfo propiedad = c.GetType().GetProperty(nombres[1], flags);
        // When neither a field nor a property is found, propiedad is null and this line throws,
        // which Ejecutar reports.
        Type tipo = campo != null ? campo.FieldType : propiedad.PropertyType;
        object dato = Convertir(tipo, valor);
        if (campo != null) campo.SetValue(c, dato);
        else propiedad.SetValue(c, dato);
    }

    static object Convertir(Type tipo, string valor)
    {
        // Vectors are typed as comma-separated numbers, so "1,2" becomes Vector2(1, 2). Extra
        // numbers are ignored, and too few throw an index error.
        float[] n = tipo == typeof(Vector2) || tipo == typeof(Vector3)
            ? valor.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray() : null;
        if (tipo == typeof(Vector2)) return new Vector2(n[0], n[1]);
        if (tipo == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
        if (tipo.IsEnum) return Enum.Parse(tipo, valor);
        if (tipo == typeof(GameObject)) return Buscar(valor);
        // A component is given as the path of its object. The first component on that object that
        // fits the member's type is used.
        if (typeof(Component).IsAssignableFrom(tipo)) return Buscar(valor).components.First(tipo.IsInstanceOfType);
        // Everything else, such as int, float, bool or string, goes through Convert.ChangeType
        // with the invariant culture.
        return Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
    }

    /// <summary>Every active object's path with what it shows.</summary>
    public static string Mostrar()
    {
        var texto = new StringBuilder();
        var raices = Engine.Roots.ToList();
        // Roots get the same name-or-"#N" segments as children, so every printed path works with
        // Buscar.
        for (int i = 0; i < raices.Count; i++) Mostrar(raices[i], Segmento(raices, i), texto);
        return texto.ToString();
    }

    static void Mostrar(Transform t, string ruta, StringBuilder texto)
    {
        // An inactive object is skipped together with its whole subtree, so inactive row templates
        // and closed panels do not appear.
        if (!t.gameObject.activeSelf) return;
        texto.Append(ruta);
        foreach (Component c in t.gameObject.components)
            texto.Append(Describir(c));
        texto.AppendLine();
        for (int i = 0; i < t.children.Count; i++) Mostrar(t.children[i], ruta + "/" + Segmento(t.children, i), texto);
    }

    // The name where it is unique among its siblings, else "#N".
    static string Segmento(System.Collections.Generic.List<Transform> hermanos, int i)
    {
        // For example, two siblings both named "Trabajador" at indices 0 and 1 print as "#0" and
        // "#1", while a lone "Canvas" stays "Canvas".
        return hermanos.Count(h => h.name == hermanos[i].name) == 1 ? hermanos[i].name : "#" + i;
    }

    static string Describir(Component c)
    {
        switch (c)
        {
            // Newlines are escaped so that each object stays on one output line.
            case Text t: return " text=\"" + t.text.Replace("\n", "\\n") + "\"";
            case InputField f: return " input=\"" + f.text + "\"" + (f.interactable ? "" : " (locked)");
            case Toggle g: return g.isOn ? " [x]" : " [ ]";
            case Button: return " [button]";
            case Image im:
                // Only values that differ from the defaults are printed: the fill when it is not
                // 1, the colour when it is not white.
                return (im.sprite != null ? " sprite=" + im.sprite.name : "")
                    + (im.fillAmount != 1 ? " fill=" + im.fillAmount.ToString(CultureInfo.InvariantCulture) : "")
                    + (!im.color.Equals(Color.white) ? " color=" + im.color : "");
            case Animator a: return string.Concat(a.bools.Select(b => " " + b.Key + "=" + b.Value.ToString().ToLower()));
            case ZenroVex.Switcher s:
                // A RectTransform reports its anchored position; any other transform reports its
                // local position.
                return " state=" + s.CurrentStateId + " at " + (s.transform is RectTransform r ? r.anchoredPosition.ToString() : s.transform.localPosition.ToString());
            case controlBLUR blur: return " material=" + blur.material.name + string.Concat(blur.material.floats.Select(f => " " + f.Key + "=" + f.Value.ToString(CultureInfo.InvariantCulture)));
            default: return "";
        }
    }
}
