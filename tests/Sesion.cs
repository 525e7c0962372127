/*
 * Shared base for the scene tests. The static constructor runs once: it takes a free loopback
 * port, starts Servidor there and registers the address with Escenas. Each instance constructor
 * resets the console, the data folder, the play flag and the screen, then loads the Login scene.
 * The helpers turn the user's steps into command lines for Comandos.Ejecutar and chain them:
 * Entrar logs in, Sitio picks a site, Abrir opens an activity, Agregar adds a worker and Asignar
 * confirms a value. Parallel runs are turned off because every test shares the static Application,
 * Screen, PlayerPrefs and Console.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts at the Login scene of the example host, with the server stand-in on loopback
/// and a fresh data folder; it acts through the host's typed commands.
/// </summary>
public abstract class Sesion
{
    protected static readonly string Direccion;
    /// <summary>
    /// Reportes is created once for all tests, so a test finds its own report by the token at the
    /// start of the file name.
    /// </summary>
    protected static readonly string Reportes = Carpeta();
    readonly StringWriter escrito = new StringWriter();
    protected string Salida { get { lock (escrito) return escrito.ToString(); } }

    static Sesion()
    {
        // Port 0 makes the system choose a free port; the listener is stopped as soon as the port
        // is read, so Servidor can bind to it.
        var libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        Direccion = "http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port;
        libre.Stop();
        // HttpListener prefixes must end in a slash.
        Servidor.Iniciar(Direccion + "/", Reportes);
        Escenas.Registrar(Direccion);
    }

    protected Sesion()
    {
        // Each test installs its own writer, so Salida holds only what this test printed.
        Console.SetOut(TextWriter.Synchronized(escrito));
        // A fresh folder for each test keeps the data file and the TEMP folder of earlier tests
        // out of the way.
        Application.persistentDataPath = Carpeta();
        Application.isPlaying = true;
        // Every test starts on a portrait screen of 1080 by 1920 at 420 dpi, which the layout
        // tests turn away from and back to.
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 420;
        SceneManager.LoadScene(Escenas.Login);
        Comandos.Correr();
    }

    static string Carpeta() { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obras-" + Guid.NewGuid().ToString("N"))).FullName; }

    protected static void Cmd(params string[] lineas) { foreach (string l in lineas) Comandos.Ejecutar(l); }
    protected static GameObject Go(string ruta) { return Comandos.Buscar(ruta); }
    protected static string Texto(string ruta) { return Go(ruta).GetComponent<Text>().text; }
    protected static control_Obras Obras { get { return Go("Controlador").GetComponent<control_Obras>(); } }

    protected static void Click(GameObject go) { Cmd("click " + Ruta(go.transform)); }

    static string Ruta(Transform t)
    {
        // Builds an index path such as #0/#2/#1 from the root's place in Engine.Roots and then
        // each child's index under its parent, so a click does not depend on object names.
        if (t.parent == null) return "#" + Engine.Roots.ToList().IndexOf(t);
        return Ruta(t.parent) + "/#" + Enumerable.Range(0, t.parent.childCount).First(i => t.parent.GetChild(i) == t);
    }

    protected static void Entrar(string rut = "12.345.678-5", string clave = "obra2026")
    {
        Cmd("type Canvas/Rut " + rut, "type Canvas/Clave " + clave, "click Canvas/Entrar");
    }

    /// <summary>Logs in and goes on with the n-th site (1: Edificio Los Robles).</summary>
    protected static void Sitio(int n = 1)
    {
        Entrar();
        Cmd("click Canvas/Obras/Lista/Contenido/#" + n, "click Canvas/Obras/Continuar");
    }

    protected static ID_Actividades Actividad(string nombre)
    {
        // The activity is matched on its name label; First throws when no activity has that name.
        return Obras.listaActividades.First(a => a.objeto.GetComponent<objetos_asignar>().nombre.text == nombre);
    }

    protected static void Abrir(string actividad)
    {
        // When the summary is open, its Volver button is clicked before the activity's asignar
        // button.
        if (Go("Canvas/Resumen").activeSelf) Cmd("click Canvas/Resumen/Volver");
        Click(Actividad(actividad).objeto.GetComponent<objetos_asignar>().asignar.gameObject);
    }

    /// <summary>Searches and adds the first worker found.</summary>
    protected static void Agregar(string busqueda)
    {
        Cmd("type Canvas/Asignar/Buscar " + busqueda);
        Transform resultados = Go("Canvas/Asignar/Resultados/Contenido").transform;
        // The first active result is clicked, so the search text must match at least one worker or
        // First throws.
        Click(Enumerable.Range(0, resultados.childCount).Select(resultados.GetChild).First(t => t.gameObject.activeSelf).gameObject);
    }

    protected static void Asignar(string actividad, string valor, params string[] trabajadores)
    {
        Abrir(actividad);
        foreach (string t in trabajadores) Agregar(t);
        // Confirmar is clicked even with no workers added, which one test uses to reach the
        // warning about the pair.
        Cmd("type Canvas/Asignar/Valor " + valor, "click Canvas/Asignar/Confirmar");
    }

    /// <summary>The summary rows, built from the template at child 0.</summary>
    protected static GameObject[] Filas()
    {
        Transform c = Go("Canvas/Resumen/Contenido").transform;
        // The range starts at 1 to skip the template, and inactive rows are left out of the count.
        return Enumerable.Range(1, c.childCount - 1).Select(i => c.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
    }
}
