// Stand-in for the app's server, on loopback. It answers only the app's three calls:
//   POST /login    Cliente {"user":{"rut","passapp"}} -> Respuesta {"resp":{"status":"ok",token,...}}
//                  or a refusal in "status"; each login issues a fresh token.
//   GET  /datos    ?token= -> that user's datos_user_BD; 401 for an unknown token.
//   POST /reporte  the report JSON that control_Obras writes; stored in the reports folder when it
//                  parses and its token is known, else 400 / 401.
// Users and their data come from datos.json beside the program.
// Usage: server http://127.0.0.1:5080/ [reports folder]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public static class Servidor
{
    public static void Main(string[] args)
    {
        string carpeta = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "obras-reportes");
        Iniciar(args[0], carpeta);
        Console.WriteLine("Servidor en " + args[0] + ", reportes en " + Path.GetFullPath(carpeta));
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts answering at the address (ending in '/') and returns at once.</summary>
    public static HttpListener Iniciar(string direccion, string carpetaReportes)
    {
        JsonArray usuarios = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos.json")))["usuarios"].AsArray();
        var sesiones = new Dictionary<string, JsonNode>();
        Directory.CreateDirectory(carpetaReportes);
        var listener = new HttpListener();
        listener.Prefixes.Add(direccion);
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                int codigo;
                string respuesta;
                try
                {
                    string cuerpo = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    codigo = Atender(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath, ctx.Request.QueryString["token"], cuerpo, usuarios, sesiones, carpetaReportes, out respuesta);
                }
                catch (Exception e)
                {
                    codigo = 500;
                    respuesta = Error(e.Message);
                }
                Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " -> " + codigo);
                byte[] datos = Encoding.UTF8.GetBytes(respuesta);
                ctx.Response.StatusCode = codigo;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(datos, 0, datos.Length);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static int Atender(string ruta, string token, string cuerpo, JsonArray usuarios, Dictionary<string, JsonNode> sesiones, string carpeta, out string respuesta)
    {
        switch (ruta)
        {
            case "POST /login":
                JsonNode pedido = Leer(cuerpo);
                string rut = (string)pedido?["user"]?["rut"], clave = (string)pedido?["user"]?["passapp"];
                if (string.IsNullOrEmpty(rut) || string.IsNullOrEmpty(clave))
                    return Responder(200, Rechazo("Ingresa tu rut y tu contraseña"), out respuesta);
                JsonNode usuario = usuarios.FirstOrDefault(u => (string)u["rut"] == rut && (string)u["passapp"] == clave);
                if (usuario == null)
                    return Responder(200, Rechazo("Rut o contraseña incorrectos"), out respuesta);
                string nuevo = Guid.NewGuid().ToString("N");
                sesiones[nuevo] = usuario;
                var resp = new JsonObject { ["status"] = "ok", ["token"] = nuevo };
                foreach (string campo in new[] { "nombre", "apellido", "rut", "email", "url" }) resp[campo] = (string)usuario[campo];
                return Responder(200, new JsonObject { ["resp"] = resp }.ToJsonString(), out respuesta);

            case "GET /datos":
                if (token == null || !sesiones.TryGetValue(token, out JsonNode dueno))
                    return Responder(401, Error("token inválido"), out respuesta);
                return Responder(200, dueno["datos"].ToJsonString(), out respuesta);

            case "POST /reporte":
                JsonNode reporte = Leer(cuerpo);
                if (reporte is not JsonObject)
                    return Responder(400, Error("JSON inválido"), out respuesta);
                string propio = reporte["token"] is JsonValue v && v.TryGetValue(out string t) ? t : null;
                if (propio == null || !sesiones.ContainsKey(propio))
                    return Responder(401, Error("token inválido"), out respuesta);
                string archivo = Path.Combine(carpeta, propio + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".json");
                File.WriteAllText(archivo, cuerpo);
                Console.WriteLine("Reporte guardado: " + archivo);
                return Responder(200, "{\"status\":\"ok\"}", out respuesta);
        }
        return Responder(404, Error("ruta desconocida"), out respuesta);
    }

    static JsonNode Leer(string json)
    {
        try { return JsonNode.Parse(json); } catch (JsonException) { return null; }
    }

    static int Responder(int codigo, string cuerpo, out string respuesta)
    {
        respuesta = cuerpo;
        return codigo;
    }

    static string Rechazo(string motivo) { return new JsonObject { ["resp"] = new JsonObject { ["status"] = motivo } }.ToJsonString(); }

    static string Error(string motivo) { return new JsonObject { ["error"] = motivo }.ToJsonString(); }
}
