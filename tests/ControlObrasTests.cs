/*
 * Three tests drive control_Obras through the host's commands and read back the state it leaves:
 * the ID a new assignment gets, the JSON sent for a summary row that has lost its workers, and a
 * comment with quotes and a backslash. Each test starts from the Sesion setup and reaches the main
 * scene through Sitio or Entrar. The last two find the report Servidor stored in Reportes by the
 * session token that starts its file name.
 */
using System.IO;
using System.Linq;
using Xunit;

// Faults of control_Obras that the jobs meet.
public class ControlObrasTests : Sesion
{
    [Fact]
    public void A_new_assignment_never_takes_an_ID_the_activity_already_holds()
    {
        Sitio();
        ID_Actividades moldaje = Actividad("Moldaje muros");
        // Entry 0 holds 0 and every other redraw but 140 is taken, so a clash is redrawn until it
        // lands on 0 or 140; about one try in twenty clashes.
        for (int intento = 0; intento < 300; intento++)
        {
            // Each try resets the list to fourteen entries with IDs 0, 10, … 130, so every
            // assignment starts from the same crowded list; three hundred tries give a clash many
            // chances to appear.
            moldaje.asignados = Enumerable.Range(0, 14).Select(i => new actividadAsignada { ID = i * 10 }).ToList();
            Asignar("Moldaje muros", "3", "juan");
            // Fifteen distinct IDs means the added entry took none of the fourteen already there.
            Assert.Equal(15, moldaje.asignados.Select(a => a.ID).Distinct().Count());
        }
    }

    [Fact]
    public void A_row_left_without_workers_by_a_clear_is_sent_as_valid_JSON()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan");
        Abrir("Moldaje muros");
        // Limpiar and then Volver empty the first assignment without removing its row, so the
        // second assignment makes two rows, one with no workers.
        Cmd("click Canvas/Asignar/Limpiar", "click Canvas/Asignar/Volver");
        Asignar("Moldaje muros", "5", "luis");
        Assert.Equal(2, Filas().Length);

        Cmd("click Canvas/Resumen/Enviar");

        // An empty TEMP folder means the upload was accepted; a report the server refused would
        // still be there.
        Assert.Empty(Directory.GetFiles(Path.Combine(UnityEngine.Application.persistentDataPath, "TEMP")));
        string guardado = File.ReadAllText(Assert.Single(Directory.GetFiles(Reportes, UnityEngine.PlayerPrefs.GetString("token") + "-*")));
        // The row with no workers must come out as an empty object, which keeps the whole report
        // parseable.
        Assert.Contains("\"Usuarios\": {}", guardado);
    }

    [Fact]
    public void A_comment_with_quotes_and_a_backslash_is_sent_as_that_text()
    {
        Entrar();
        string archivo = Path.Combine(UnityEngine.Application.persistentDataPath, "12.345.678-5");
        // Rewrites the comment Lluvia in the user's data file into JSON escapes that decode to a
        // quoted word and a backslash; Recargar then rebuilds the scene from the edited file.
        File.WriteAllText(archivo, File.ReadAllText(archivo).Replace("\"Lluvia\"", "\"Lluvia \\\"fuerte\\\" \\\\ sur\""));
        Cmd("click Canvas/Sesion/Recargar", "click Canvas/Obras/Lista/Contenido/#1", "click Canvas/Obras/Continuar");
        Asignar("Moldaje muros", "12", "juan");
        Click(Filas()[0].transform.Find("Comentar").gameObject);

        // The comment item is found by its decoded text, so the list must show the string
        // unescaped.
        Cmd("click Canvas/Comentarios/Lista/Lluvia \"fuerte\" \\ sur", "click Canvas/Resumen/Enviar");

        string guardado = File.ReadAllText(Assert.Single(Directory.GetFiles(Reportes, UnityEngine.PlayerPrefs.GetString("token") + "-*")));
        // Parsing the saved report, rather than searching its text, checks that the comment was
        // escaped on writing and decodes to the same string.
        Assert.Equal("Lluvia \"fuerte\" \\ sur", (string)System.Text.Json.Nodes.JsonNode.Parse(guardado)["Actividades"][0]["comentario"]);
    }
}
