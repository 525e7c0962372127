/*
 * Goes through the app's jobs from login to logout by way of the Login and Main scenes. It covers
 * login and its refusals, the main scene built from the data file, the searches for sites,
 * activities and workers, confirming a value, the summary rows with their progress and comments,
 * deleting and clearing assignments, sending the report and the session buttons. Each test gets a
 * fresh Sesion setup, so nothing carries over between tests. Results are read from scene objects,
 * PlayerPrefs, the data folder, the console output in Salida and the files Servidor stores in
 * Reportes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 14 of shared/JOBS.md, through the scenes.
public class TrabajosTests : Sesion
{
    [Fact]
    public void Login_keeps_the_session_writes_the_data_file_and_loads_the_main_scene()
    {
        Entrar();

        // The host prints a line for each scene it loads, so this line shows the switch to Main.
        Assert.Contains("Scene loaded: Main", Salida);
        Assert.Equal("12.345.678-5", PlayerPrefs.GetString("user"));
        // Servidor issues tokens as a Guid in "N" format, which is 32 hex digits.
        Assert.Equal(32, PlayerPrefs.GetString("token").Length);
        Assert.Equal("Pedro Soto psoto@constructora.cl https://constructora.cl/psoto",
            string.Join(" ", new[] { "nombre", "apellido", "email", "url" }.Select(PlayerPrefs.GetString)));
        // The data file is named after the rut and holds the user's data from GET /datos; its
        // three sites show it was written in full.
        datos_user_BD datos = JsonUtility.FromJson<datos_user_BD>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "12.345.678-5")));
        Assert.Equal(3, datos.Obra.Count);
    }

    [Theory]
    [InlineData("12.345.678-5 mala", "Rut o contraseña incorrectos")]
    [InlineData("12.345.678-5", "Ingresa tu rut y tu contraseña")]
    public void Login_refused_shows_the_servers_reason_and_stays(string rutYClave, string motivo)
    {
        // Splitting on the space gives the rut and the password; with no second part an empty
        // password is typed, and Servidor answers that with the second message.
        string[] partes = rutYClave.Split(' ');
        Entrar(partes[0], partes.Length > 1 ? partes[1] : "");

        // The message shown is the text Servidor put in status.
        Assert.Equal(motivo, Texto("Canvas/Mensaje"));
        Assert.DoesNotContain("Scene loaded: Main", Salida);
    }

    [Fact]
    public void Login_without_an_answer_says_so_and_stays()
    {
        // Nothing is expected to listen on loopback port 1, so the login request gets no answer.
        Cmd("set Canvas iniciar_sesion.servidor http://127.0.0.1:1");
        Entrar();

        Assert.Equal("No hay conexión con el servidor", Texto("Canvas/Mensaje"));
        Assert.DoesNotContain("Scene loaded: Main", Salida);
    }

    [Fact]
    public void Main_scene_is_built_from_the_data_file_and_is_empty_without_it()
    {
        Entrar();

        // First and last name are shown on two lines.
        Assert.Equal("Pedro\nSoto", Texto("Canvas/Usuario"));
        Assert.Equal("¡Gracias Pedro!", Texto("Canvas/Final/Mensaje"));
        Assert.Equal(new[] { "Edificio Los Robles", "Condominio El Sol", "Bodega Central" },
            Obras.listaObras.Select(o => o.objeto.GetComponentInChildren<Text>().text));
        Assert.Equal(6, Obras.listaActividades.Count);
        // The four external workers' role sprites alternate between maestro and ayudante.
        Assert.Equal("maestro ayudante maestro ayudante", string.Join(" ", Obras.listaTrabajadoresEx.Select(t =>
            t.objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Image>().sprite.name)));
        // The comment Trabajo terminado, whose ID is 12 as a later test shows, is labelled with
        // three digits followed by a dash.
        Assert.Equal("012 -", Texto("Canvas/Comentarios/Lista/Trabajo terminado/numero"));

        // With the data file gone, Recargar rebuilds the scene with empty lists, so the scene's
        // content comes only from that file.
        File.Delete(Path.Combine(Application.persistentDataPath, "12.345.678-5"));
        Cmd("click Canvas/Sesion/Recargar");

        Assert.Empty(Obras.listaObras);
        Assert.Empty(Obras.listaComentarios);
    }

    [Fact]
    public void Sites_are_searched_by_prefix_and_the_search_clears()
    {
        Entrar();
        // CON matches only Condominio El Sol, so the search compares the start of the name and
        // ignores case.
        Cmd("type Canvas/Obras/Buscar CON");

        Assert.Equal(new[] { "Condominio El Sol" }, Obras.listaObras.Where(o => o.objeto.activeSelf).Select(o => o.objeto.GetComponentInChildren<Text>().text));
        // While a search is active the icon shows cancelar; clicking it restores every site,
        // empties the field and sets the icon back to buscar.
        Assert.Equal("cancelar", Go("Canvas/Obras/Icono").GetComponent<Image>().sprite.name);

        Cmd("click Canvas/Obras/Icono");

        Assert.All(Obras.listaObras, o => Assert.True(o.objeto.activeSelf));
        Assert.Equal("", Go("Canvas/Obras/Buscar").GetComponent<InputField>().text);
        Assert.Equal("buscar", Go("Canvas/Obras/Icono").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Picking_a_site_shows_and_uses_only_its_activities()
    {
        Entrar();
        // Continuar with no site picked leaves the site list open.
        Cmd("click Canvas/Obras/Continuar");
        Assert.True(Go("Canvas/Obras").activeSelf);

        // #2 is the second site; of the six loaded activities, only its 201 and 202 are marked
        // enUso and shown.
        Cmd("click Canvas/Obras/Lista/Contenido/#2", "click Canvas/Obras/Continuar");

        Assert.False(Go("Canvas/Obras").activeSelf);
        Assert.True(Go("Canvas/Actividades").activeSelf);
        Assert.Equal(new[] { 201, 202 }, Obras.listaActividades.Where(a => a.objeto.activeSelf && a.enUso).Select(a => a.ID));
        Assert.Equal(2, Obras.listaActividades.Count(a => a.enUso));
    }

    [Fact]
    public void Activities_are_searched_by_name_or_code_within_the_site()
    {
        Sitio();
        // mol matches activity 102 by name; hor- contains the dash found in codes such as MOL-02,
        // so the search also covers codes and ignores case.
        Cmd("type Canvas/Actividades/Buscar mol");
        Assert.Equal(new[] { 102 }, Obras.listaActividades.Where(a => a.objeto.activeSelf).Select(a => a.ID));

        Cmd("type Canvas/Actividades/Buscar hor-");
        Assert.Equal(new[] { 103 }, Obras.listaActividades.Where(a => a.objeto.activeSelf).Select(a => a.ID));

        // Clearing the search shows the three activities of site 1 only, not those of the other
        // sites.
        Cmd("click Canvas/Actividades/Icono");
        Assert.Equal(new[] { 101, 102, 103 }, Obras.listaActividades.Where(a => a.objeto.activeSelf).Select(a => a.ID));
    }

    [Fact]
    public void Opening_an_activity_shows_it_and_starts_a_clean_selection()
    {
        Sitio();
        Abrir("Excavacion");
        Agregar("juan");
        // A worker and a value left behind in one activity must not appear when the next activity
        // is opened.
        Cmd("type Canvas/Asignar/Valor 5", "click Canvas/Asignar/Volver");

        Abrir("Moldaje muros");

        Assert.Equal("Moldaje muros", Texto("Canvas/Asignar/Actividad"));
        Assert.Equal("m2", Texto("Canvas/Asignar/Unidad"));
        Assert.Equal("", Go("Canvas/Asignar/Valor").GetComponent<InputField>().text);
        // Each worker slot is neither checked nor shown.
        Assert.All(Obras.listaTrabajadores, t => Assert.False(t.objeto.GetComponent<Toggle>().isOn || t.objeto.activeSelf));
    }

    [Fact]
    public void Workers_are_searched_added_and_freed_and_the_search_locks_at_the_maximum()
    {
        Sitio();
        Abrir("Moldaje muros");
        // A search by digits shows only the external worker with ID 2.
        Cmd("type Canvas/Asignar/Buscar 98765432");
        Assert.Equal(new[] { 2 }, Obras.listaTrabajadoresEx.Where(t => t.objeto.activeSelf).Select(t => t.ID));

        // After the second worker is added, the search field locks and the results hide.
        Agregar("LUIS");
        Agregar("17.444");

        GameObject luis = Obras.listaTrabajadores[1].objeto;
        Assert.True(luis.activeSelf && luis.GetComponent<Toggle>().isOn && luis.transform.Find("Marca").gameObject.activeSelf);
        Assert.False(Go("Canvas/Asignar/Buscar").GetComponent<InputField>().interactable);
        Assert.False(Go("Canvas/Asignar/Resultados").activeSelf);

        // Quitar hides the slot and unlocks the search, and the freed worker can be found again.
        Click(luis.transform.Find("Quitar").gameObject);

        Assert.False(luis.activeSelf);
        Assert.True(Go("Canvas/Asignar/Buscar").GetComponent<InputField>().interactable);
        Cmd("type Canvas/Asignar/Buscar luis");
        Assert.True(Obras.listaTrabajadoresEx[1].objeto.activeSelf);
    }

    [Fact]
    public void Confirming_checks_workers_and_value_then_lists_the_assignment()
    {
        Sitio();
        // With no workers added, Confirmar stops at the warning about the pair.
        Asignar("Moldaje muros", "12");
        Assert.Equal("Debes asignar una pareja", Texto("Canvas/Asignar/Aviso"));

        Agregar("juan");
        Agregar("luis");
        // Text that does not parse gets the warning about a value above 0.
        Cmd("type Canvas/Asignar/Valor abc", "click Canvas/Asignar/Confirmar");
        Assert.Equal("Ingresa un valor mayor a 0", Texto("Canvas/Asignar/Aviso"));

        Cmd("type Canvas/Asignar/Valor 12", "click Canvas/Asignar/Confirmar");

        GameObject fila = Assert.Single(Filas());
        // The row shows the name with its code, the value with its unit and both workers; the role
        // icons follow the order in which the workers were added.
        Assert.Equal("Moldaje muros - COD: MOL-02|AVANCE: 12 m2|Juan Perez|Luis Diaz",
            string.Join("|", new[] { "Actividad", "Avance", "Trabajador1", "Trabajador2" }.Select(n => fila.transform.Find(n).GetComponent<Text>().text)));
        Assert.Equal("maestro", fila.transform.Find("Trabajador1/Cargo").GetComponent<Image>().sprite.name);
        Assert.Equal("ayudante", fila.transform.Find("Trabajador2/Cargo").GetComponent<Image>().sprite.name);
        // The x counter on the activity counts its confirmed assignments.
        Assert.Equal("x1", Actividad("Moldaje muros").objeto.GetComponent<objetos_asignar>().avance.text);
    }

    [Fact]
    public void Each_summary_row_shows_its_progress_against_the_expected_output()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan");
        // #1 is the first row after the template at child 0.
        string barra = "Canvas/Resumen/Contenido/#1";

        (int reportado, string texto, float rojo, float verde)[] casos =
            { (12, "80%", 1, 0.85f), (5, "33.%", 1, 0), (10, "66.%", 1, 0.5f), (15, "100%", 0, 0.6f) };
        foreach (var caso in casos)
        {
            Cmd("set " + barra + " avance.avance_reportado " + caso.reportado);
            Image senal = Go(barra + "/Barra").GetComponent<Image>();
            Assert.Equal(caso.texto, Texto(barra + "/Porcentaje"));
            // The bar fills by the ratio of the reported value to 15.
            Assert.Equal(caso.reportado / 15f, senal.fillAmount);
            Assert.Equal((caso.rojo, caso.verde), (senal.color.r, senal.color.g));
        }

        // A reported value of 0 gets the same green as full progress.
        Cmd("set " + barra + " avance.avance_reportado 0");
        Assert.Equal(0.6f, Go(barra + "/Barra").GetComponent<Image>().color.g);
    }

    [Fact]
    public void A_comment_is_picked_or_cleared_for_its_row_and_stays_when_the_summary_is_rebuilt()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan");
        Asignar("Excavacion", "4", "luis");
        GameObject fila = Filas().Single(f => f.transform.Find("Actividad").GetComponent<Text>().text.StartsWith("Moldaje"));
        var icono = fila.transform.Find("Comentar").GetComponent<Image>();
        // A red of 0.6 marks a row with no comment, and picking one sets red to 0.
        Assert.Equal(0.6f, icono.color.r);

        Click(icono.gameObject);
        Assert.True(Go("Canvas/Comentarios").GetComponent<Animator>().GetBool("activo"));
        Cmd("click Canvas/Comentarios/Lista/Lluvia");
        // Lluvia carries comment ID 2.
        Assert.Equal((0f, "Lluvia", 2), (icono.color.r, fila.GetComponent<controlComentario>().cometary, fila.GetComponent<controlComentario>().id_comentary));

        // Picking the same comment again clears the text and the ID, and the icon turns back to
        // red 0.6.
        Cmd("click Canvas/Comentarios/Lista/Lluvia");
        Assert.Equal(("", 0, 0.6f), (fila.GetComponent<controlComentario>().cometary, fila.GetComponent<controlComentario>().id_comentary, icono.color.r));

        // After Trabajo terminado is picked, clicking the icon again closes the panel.
        Cmd("click Canvas/Comentarios/Lista/Trabajo terminado");
        Click(icono.gameObject);
        Assert.False(Go("Canvas/Comentarios").GetComponent<Animator>().GetBool("activo"));
        // Deleting the other row rebuilds the summary; the remaining row must keep its comment ID,
        // its text and its label.
        Click(Filas().Single(f => f != fila).transform.Find("Borrar").gameObject);

        var nueva = Assert.Single(Filas()).GetComponent<controlComentario>();
        Assert.Equal(("Trabajo terminado", 12, "Trabajo terminado"), (nueva.cometary, nueva.id_comentary, nueva.texto_aux.text));
        // Clicking the row's toggle image reopens the panel with that row's comment text.
        Click(nueva.imagenToggle.gameObject);
        Assert.Equal("Trabajo terminado", Texto("Canvas/Comentarios/Texto"));
    }

    [Fact]
    public void Deleting_a_row_removes_only_that_assignment()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan");
        Asignar("Moldaje muros", "7", "luis");
        // Two confirmed assignments on one activity give two rows and x2.
        Assert.Equal("x2", Actividad("Moldaje muros").objeto.GetComponent<objetos_asignar>().avance.text);

        // Row 0 is the assignment of 12, so only the one of 7 may remain.
        Click(Filas()[0].transform.Find("Borrar").gameObject);

        Assert.Equal("AVANCE: 7 m2", Assert.Single(Filas()).transform.Find("Avance").GetComponent<Text>().text);
        Assert.Equal(7, Assert.Single(Actividad("Moldaje muros").asignados).avance);
        Assert.Equal("x1", Actividad("Moldaje muros").objeto.GetComponent<objetos_asignar>().avance.text);
    }

    [Fact]
    public void Clearing_an_activity_empties_its_assignments_and_drops_it_from_the_summary()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan");
        Asignar("Excavacion", "4", "luis");
        Abrir("Moldaje muros");

        // Limpiar empties the activity; Volver and then Resumen rebuild the summary without it.
        Cmd("click Canvas/Asignar/Limpiar", "click Canvas/Asignar/Volver", "click Canvas/Actividades/Resumen");

        ID_Actividades moldaje = Actividad("Moldaje muros");
        Assert.False(moldaje.asignado);
        // The cleared activity keeps one entry with a value of 0 and no workers, and asignado
        // turns false.
        Assert.Equal((0f, 0), (moldaje.asignados[0].avance, moldaje.asignados[0].ID_trabajadores.Count));
        Assert.Equal("AVANCE: 4 m3", Assert.Single(Filas()).transform.Find("Avance").GetComponent<Text>().text);
    }

    [Fact]
    public void Sending_saves_the_report_and_uploads_it_and_a_refused_file_stays()
    {
        Sitio();
        Asignar("Moldaje muros", "12", "juan", "luis");
        // Two files are placed in TEMP before sending: one that does not parse and one with a
        // token Servidor does not know.
        string temp = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "TEMP")).FullName;
        File.WriteAllText(Path.Combine(temp, "roto"), "{\"token\":");
        File.WriteAllText(Path.Combine(temp, "ajeno"), "{\"token\":\"otro\"}");
        string token = PlayerPrefs.GetString("token");

        Cmd("click Canvas/Resumen/Enviar");

        Assert.True(Go("Canvas/Final").activeSelf);
        // Both prepared files stay in TEMP after sending, while the new report leaves it once
        // Servidor accepts it.
        Assert.Equal(new[] { "ajeno", "roto" }, Directory.GetFiles(temp).Select(Path.GetFileName).OrderBy(n => n));
        // Servidor logs each request with its status, so 400 and 401 in the output show the two
        // prepared files were refused.
        Assert.Contains("400", Salida);
        Assert.Contains("401", Salida);
        string guardado = File.ReadAllText(Assert.Single(Directory.GetFiles(Reportes, token + "-*")));
        // The exact text checks the report's layout: the activity ID and the value are strings,
        // and Usuarios maps worker IDs 1 and 2.
        Assert.Contains("\"id_actividad\": \"102\",\"valor\": \"12\"", guardado);
        Assert.Contains("\"Usuarios\": {\"1\":\"1\",\"2\":\"2\"}", guardado);
    }

    [Fact]
    public void Logging_out_deletes_the_session_and_the_url_and_scene_buttons_work()
    {
        Entrar();
        Cmd("click Canvas/Sesion/Web");
        // Web opens the user's url, and the host reports this in its output.
        Assert.Contains("OpenURL: https://constructora.cl/psoto", Salida);
        Cmd("click Canvas/Sesion/Recargar");
        // Splitting on the load message and subtracting one counts the loads: one at login and one
        // from Recargar.
        Assert.Equal(2, Salida.Split("Scene loaded: Main").Length - 1);

        Cmd("click Canvas/Sesion/Salir");

        // The output ends with the load of Login.
        Assert.EndsWith("Scene loaded: Login", Salida.Trim());
        Assert.All(new[] { "user", "token", "nombre", "apellido", "email" }, k => Assert.Equal("", PlayerPrefs.GetString(k)));
        // Logout clears the session keys but leaves url in PlayerPrefs.
        Assert.Equal("https://constructora.cl/psoto", PlayerPrefs.GetString("url"));
    }
}
