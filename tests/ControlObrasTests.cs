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
            moldaje.asignados = Enumerable.Range(0, 14).Select(i => new actividadAsignada { ID = i * 10 }).ToList();
            Asignar("Moldaje muros", "3", "juan");
            Assert.Equal(15, moldaje.asignados.Select(a => a.ID).Distinct().Count());
        }
    }

    [Fact]
    public void A_row_left_without_workers_by_a_clear_is_sent_as_valid_JSON()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan");
        Abrir("Moldaje muros");
        Cmd("click Canvas/Asignar/Limpiar", "click Canvas/Asignar/Volver");
        Asignar("Moldaje muros", "5", "luis");
        Assert.Equal(2, Filas().Length);

        Cmd("click Canvas/Resumen/Enviar");

        Assert.Empty(Directory.GetFiles(Path.Combine(UnityEngine.Application.persistentDataPath, "TEMP")));
        string guardado = File.ReadAllText(Assert.Single(Directory.GetFiles(Reportes, UnityEngine.PlayerPrefs.GetString("token") + "-*")));
        Assert.Contains("\"Usuarios\": {}", guardado);
    }
}
