/*
 * Drives a Unity screen flow for recording work progress. Start reads the user's JSON data from
 * persistent storage and builds UI entries for works, their activities, comments and workers. The
 * buttons then move the user through works, activities, worker assignment, a summary and a final
 * panel. boton_asignar stores the chosen activity ID in PlayerPrefs, and boton_asignarPareja reads
 * it back to add an actividadAsignada with the toggled workers and an amount. Each addition or
 * deletion rebuilds the summary through boton_finalizar and crearReportes, and Update counts the
 * resulting reports per activity every frame; boton_finalizar_resumen turns the reports into a
 * JSON string, saves it under TEMP and starts an upload coroutine.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Public fields can be set in the Unity inspector; the lists below are filled by crear_Obras and
/// crear_Comentarios, which append and then index from 0, so those lists line up with datos only
/// while they start empty.
/// </summary>
public class control_Obras : MonoBehaviour
{

    /// <summary>
    /// Deserialized from the user's file by cargarFile; crear_Obras, boton_obras and crearReportes
    /// read Obra, Trabajadores and Comentarios from it, and boton_obras matches datos.Obra[i] to
    /// listaObras[i] by position.
    /// </summary>
    public datos_user_BD datos;
    /// <summary>
    /// Built in Start from persistentDataPath and the "user" PlayerPrefs key, e.g. the value u1
    /// gives persistentDataPath/u1.
    /// </summary>
    public string pathFile;

    public Text nombreUsuario;
    public Text msje_final;

    public GameObject panelObras;
    public GameObject objetoObra;
    public Transform contenedorObras;
    /// <summary>
    /// One entry per datos.Obra element, in the same order; the Toggle on each prefab decides which
    /// work boton_obras opens.
    /// </summary>
    public List<ID_Obras> listaObras= new List<ID_Obras>();

    [Space(20)]
    public GameObject panelComentarios;
    public GameObject objetoComentarios;
    public Transform contenedorComentarios;
    public List<ID_comentarios> listaComentarios = new List<ID_comentarios>();

    [Space(20)]
    public GameObject panelActividades;
    public GameObject objetoActividad;
    public Transform contenedorActividades;
    /// <summary>
    /// Holds the activities of all works in one flat list and one container; visibility and enUso
    /// are switched by boton_obras, and each entry's asignados list collects its assignments.
    /// </summary>
    public List<ID_Actividades> listaActividades = new List<ID_Actividades>();

    public GameObject panelAsignar;
    public InputField asignar_valor;
    public Text asignar_notificacíon;

    public GameObject objetoTrabajador;
    public Transform contenedorTrabajadores;

    public GameObject objetoTrabajadorEx;
    public Transform contenedorTrabajadoresEx;

    public GameObject panelResumen;
    public GameObject objetoReporte;
    public Transform contenedorReportes;

    public GameObject panelFinal;

    /// <summary>
    /// Inclusive bounds on the number of toggled workers: x is the minimum accepted by
    /// boton_asignarPareja, y the count at which agregar_Trabajador disables the search input. With
    /// (1,2), one or two workers pass and no third can be searched for.
    /// </summary>
    public Vector2 trabajadoresPorActividad;
    /// <summary>
    /// listaTrabajadores and listaTrabajadoresEx are built side by side in crear_Obras and share
    /// index and ID; this list holds the toggles that start hidden and are shown once picked.
    /// </summary>
    public List<ID_Trabajador> listaTrabajadores=new List<ID_Trabajador>();
    public List<ID_Trabajador> listaTrabajadoresEx = new List<ID_Trabajador>();
    /// <summary>
    /// Rebuilt from scratch by crearReportes; each entry's ID is the activity ID, which Update
    /// counts per activity.
    /// </summary>
    public List<ID_reportes> listaReportes = new List<ID_reportes>();

    public Sprite maestro;
    public Sprite ayudante;


    // Start is called before the first frame update
    void Start()
    {
        nombreUsuario.text = PlayerPrefs.GetString("nombre") + "\n" + PlayerPrefs.GetString("apellido");
        msje_final.text = "¡Gracias " + PlayerPrefs.GetString("nombre") + "!";
        pathFile=Application.persistentDataPath + "/"+PlayerPrefs.GetString("user");


        // Runs only after pathFile is set; if the file is missing, no lists are filled and no UI
        // entries are built.
        cargarFile();


    }

    private void Update()
    {
        // Recomputes every frame how many reports each activity has, at activities × reports
        // comparisons. With three reports for activity 5 its label reads x3; activities with none
        // get an empty label.
        for (int i = 0; i < listaActividades.Count; i++)
        {
            int contador = 0;
            for (int j = 0; j < listaReportes.Count; j++)
            {
                if (listaActividades[i].ID == listaReportes[j].ID)
                {
                    contador++;
                }
            }

            if (contador > 0)
            {
                listaActividades[i].objeto.GetComponent<objetos_asignar>().avance.text="x"+contador;

                // Each activity with reports is moved to index 0 in turn, so among them the last
                // one in listaActividades ends on top of the container.
                listaActividades[i].objeto.transform.SetSiblingIndex(0);
            }
            else
            {
                listaActividades[i].objeto.GetComponent<objetos_asignar>().avance.text = string.Empty;
            }
        }
    }

    public void cargarFile()
    {
        // Without the file nothing is loaded and datos keeps whatever value it already had.
        if (System.IO.File.Exists(pathFile) == true)
        {

            string lectura = System.IO.File.ReadAllText(pathFile);

            // JsonUtility fills only public or serialized fields whose names match the JSON keys;
            // the rest keep their defaults.
            datos = JsonUtility.FromJson<datos_user_BD>(lectura);

            // Works are built before comments; both methods append to lists they then index from
            // 0, which lines up only while those lists start empty.
            crear_Obras();
            crear_Comentarios();
        }

    }

    public void crear_Comentarios()
    {
        GameObject go;
        for (int i = 0; i< datos.Comentarios.Count; i++)
        {
            go = Instantiate(objetoComentarios, contenedorComentarios);
            listaComentarios.Add(new ID_comentarios(datos.Comentarios[i].id,go));

            listaComentarios[i].COMENTARIO.transform.Find("texto").GetComponent<Text>().text = datos.Comentarios[i].nombre;

            // The number label prefixes a 0, so id 3 shows "03 -" and id 12 shows "012 -".
            listaComentarios[i].COMENTARIO.transform.Find("numero").GetComponent<Text>().text = "0"+datos.Comentarios[i].id + " -";
            listaComentarios[i].COMENTARIO.name = datos.Comentarios[i].nombre;
            listaComentarios[i].COMENTARIO.SetActive(true);


            // The same name and id are passed to the entry's load_comentario component.
            listaComentarios[i].COMENTARIO.GetComponent<load_comentario>().load_coment(datos.Comentarios[i].nombre);
            listaComentarios[i].COMENTARIO.GetComponent<load_comentario>().load_id(datos.Comentarios[i].id);
        }

    }

    public void crear_Obras()
    {
        GameObject go;
        // Each work adds one entry to listaObras and one per activity to the shared
        // listaActividades, whose index is taken as Count - 1 because it no longer matches j.
        for (int i = 0; i < datos.Obra.Count; i++)
        {
            go = Instantiate(objetoObra, contenedorObras);
            listaObras.Add(new ID_Obras(datos.Obra[i].id,go));

            listaObras[i].objeto.GetComponentInChildren<Text>().text = datos.Obra[i].obra;

            for (int j = 0; j < datos.Obra[i].Actividad.Count; j++)
            {
                GameObject gObjAct= Instantiate(objetoActividad, contenedorActividades);
                listaActividades.Add(new ID_Actividades(datos.Obra[i].Actividad[j].id, gObjAct));
                var idx = listaActividades.Count - 1;
                listaActividades[idx].objeto.GetComponent<objetos_asignar>().nombre.text= datos.Obra[i].Actividad[j].nombre;
                listaActividades[idx].objeto.GetComponent<objetos_asignar>().codigo.text = datos.Obra[i].Actividad[j].codigo_actividad;
                // The label joins yield and unit, e.g. rendimiento 12.5 and unidadmedida m2 give
                // "12.5 m2"; the raw values are also kept on the component for crearReportes.
                listaActividades[idx].objeto.GetComponent<objetos_asignar>().rendimento_ideal.text = datos.Obra[i].Actividad[j].rendimiento.ToString()+" "+ datos.Obra[i].Actividad[j].unidadmedida;
                listaActividades[idx].objeto.GetComponent<objetos_asignar>().unidad_de_medida = datos.Obra[i].Actividad[j].unidadmedida;
                listaActividades[idx].objeto.GetComponent<objetos_asignar>().rendimiento = datos.Obra[i].Actividad[j].rendimiento;

                // Copies made inside the loop body give each click handler its own ID and
                // activity; a lambda using i and j directly would read them at click time, after
                // both loops have finished.
                var id_lista = listaActividades[idx].ID;
                var info_lista = datos.Obra[i].Actividad[j];
                listaActividades[idx].objeto.GetComponent<objetos_asignar>().asignar.onClick.AddListener(delegate { boton_asignar(id_lista, info_lista); });
            }
        }
        // Works are activated only after all their activities exist.
        for (int i = 0; i < listaObras.Count; i++)
        {
            listaObras[i].objeto.SetActive(true);
        }

        for (int j = 0; j < datos.Trabajadores.Count; j++)
        {
            // Worker toggles start off and hidden; agregar_Trabajador switches on and shows one
            // when it is picked.
            ID_Trabajador id_t= new ID_Trabajador(datos.Trabajadores[j].id, datos.Trabajadores[j].cargo, Instantiate(objetoTrabajador, contenedorTrabajadores));

            listaTrabajadores.Add(id_t);

            listaTrabajadores[j].objeto.GetComponent<Toggle>().isOn = false;
            listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().nombre.text = datos.Trabajadores[j].nombre+" "+ datos.Trabajadores[j].apellido;
            listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().codigo.text = datos.Trabajadores[j].rut;
            listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().ID = listaTrabajadores[j].ID;

            // Cargo is compared case-insensitively; any value other than maestro or ayudante keeps
            // the prefab's sprite.
            if (listaTrabajadores[j].cargo.ToLower()=="maestro")
            {
                listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Image>().sprite = maestro;
            }
            else if(listaTrabajadores[j].cargo.ToLower() == "ayudante")
            {
                listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Image>().sprite = ayudante;
            }
            listaTrabajadores[j].objeto.SetActive(false);
        }


        // A second entry per worker, with the same ID and index, is built from objetoTrabajadorEx,
        // copying name and rut text from the first list; it keeps its prefab's active state and
        // starts with usando false.
        for(int j=0;j<listaTrabajadores.Count;j++)
        {
            var id = listaTrabajadores[j].ID;
            listaTrabajadoresEx.Add(new ID_Trabajador(id,listaTrabajadores[j].cargo,Instantiate(objetoTrabajadorEx, contenedorTrabajadoresEx)));

            listaTrabajadoresEx[j].objeto.GetComponent<objetos_asignar>().nombre.text = listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().nombre.text;
            listaTrabajadoresEx[j].objeto.GetComponent<objetos_asignar>().codigo.text = listaTrabajadores[j].objeto.GetComponent<objetos_asignar>().codigo.text;
            listaTrabajadoresEx[j].objeto.GetComponent<objetos_asignar>().usando = false;
            listaTrabajadoresEx[j].objeto.GetComponent<objetos_asignar>().ID = id;

            if (listaTrabajadoresEx[j].cargo.ToLower()=="maestro")
            {
                listaTrabajadoresEx[j].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Image>().sprite = maestro;
            }
            else if (listaTrabajadoresEx[j].cargo.ToLower() == "ayudante")
            {
                listaTrabajadoresEx[j].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Image>().sprite = ayudante;
            }
        }
    }

    public void boton_obras()
    {
        // Every activity is hidden and taken out of use first, so activities of a work chosen
        // earlier drop out of crearReportes through enUso.
        for (int j = 0; j < listaActividades.Count; j++)
        {
            listaActividades[j].enUso = false;
            listaActividades[j].objeto.SetActive(false);
        }
        // Only the first work whose toggle is on is opened, because of the break. With no toggle
        // on, the panels stay as they are and all activities remain hidden.
        for (int i=0;i< listaObras.Count; i++)
        {
            if (listaObras[i].objeto.GetComponent<Toggle>().isOn == true)
            {
                for (int j=0;j< listaActividades.Count;j++)
                {
                    for (int k=0;k< datos.Obra[i].Actividad.Count;k++)
                    {
                        if (datos.Obra[i].Actividad[k].id == listaActividades[j].ID)
                        {
                            // activando actividad
                            listaActividades[j].objeto.SetActive(true);
                            listaActividades[j].enUso = true;
                        }
                    }
                }
                panelObras.SetActive(false);
                panelActividades.SetActive(true);
                break;
            }
        }

    }
    public void boton_asignar(int id, infoActividad infoAct)
    {
        panelActividades.SetActive(false);
        panelAsignar.SetActive(true);

        // Re-enabled because agregar_Trabajador may have disabled it during the previous
        // assignment.
        GetComponent<buscar>().inputTrabajadores.interactable = true;
        
        for (int i=0;i< listaActividades.Count;i++)
        {
            if (listaActividades[i].ID==id)
            {
                panelAsignar.GetComponent<objetos_asignar>().nombre.text = infoAct.nombre;
                // The codigo label of the assignment panel shows the unit of measure, not the
                // activity code.
                panelAsignar.GetComponent<objetos_asignar>().codigo.text = infoAct.unidadmedida;
                panelAsignar.GetComponent<objetos_asignar>().unidad_de_medida = infoAct.unidadmedida;

                // Carries the activity ID to boton_asignarPareja, which reads the same key.
                PlayerPrefs.SetInt("idTempActividad",id);
                // Clearing the amount field and every worker toggle starts each assignment empty;
                // revisar runs on each disable_toggle after its toggle is switched off.
                panelAsignar.GetComponent<objetos_asignar>().Boton01.GetComponent<InputField>().text = string.Empty;

                for(int j = 0; j < listaTrabajadores.Count; j++)
                {
                    listaTrabajadores[j].objeto.GetComponent<Toggle>().isOn = false;
                    listaTrabajadores[j].objeto.GetComponent<disable_toggle>().revisar();
                }

                break;
            }
        }
    }

    public void boton_asignarPareja()
    {
        var id = PlayerPrefs.GetInt("idTempActividad");
        int idx = -1;
        var lista = new List<int>();

        var cantidad = 0;
        // Workers are collected and the amount is read only inside the matching activity. If no
        // activity has the stored ID, lista stays empty and cantidad 0, so one of the two messages
        // is shown and idx -1 is never used.
        for (int i=0;i<listaActividades.Count;i++)
        {
            if (listaActividades[i].ID==id)
            {
                for (int j=0;j<listaTrabajadores.Count;j++)
                {
                    if (listaTrabajadores[j].objeto.GetComponent<Toggle>().isOn==true)
                    {
                        lista.Add(listaTrabajadores[j].ID);
                    }
                }
                try
                {
                    // The amount saved as avance comes from the panel's Boton01 input. An
                    // unparsable entry turns into 0 instead of throwing, and the zero check below
                    // refuses it like a zero in asignar_valor.
                    cantidad = int.Parse(panelAsignar.GetComponent<objetos_asignar>().Boton01.GetComponent<InputField>().text);
                }
                catch
                {
                    cantidad = 0;
                }

                idx = i;
                break;
            }
        }

        // Both bounds are inclusive; with (2,2) exactly two toggled workers are accepted.
        if (lista.Count>= trabajadoresPorActividad.x && lista.Count<= trabajadoresPorActividad.y)
        {
 

            int valor;
             // A non-numeric or empty entry makes TryParse set valor to 0, so it is rejected the
             // same way as an entered zero or a negative number; so is such an amount in Boton01.
             int.TryParse(asignar_valor.text,out valor);

            if (valor<=0 || cantidad<=0)
            {
                asignar_notificacíon.text = "Ingresa un valor mayor a 0";


            }
            else
            {
                asignar_notificacíon.text = string.Empty;
                actividadAsignada temp = new actividadAsignada();
                temp.ID_trabajadores = lista;
                temp.avance = cantidad;
                // Unity's float Random.Range includes both ends, so with two entries this gives
                // any int from 0 to 30; it only has to differ from the IDs already in this
                // activity's asignados.
                temp.ID = (int)(Random.Range(0f, listaActividades[idx].asignados.Count + 1f) * 10f);
                // On a clash with an existing entry ID a new value is drawn and the scan restarts.
                // Setting j to -1 lets the loop increment start the next pass at entry 0.
                for (int j = 0; j < listaActividades[idx].asignados.Count; j++)
                {
                    if (temp.ID == listaActividades[idx].asignados[j].ID)
                    {
                        // Redraws cast before multiplying, so they give only multiples of 10: with
                        // two entries 0, 10 or 20, and 30 only when the draw is exactly 3.
                        temp.ID = (int)Random.Range(0f, listaActividades[idx].asignados.Count + 1f)*10;
                        j = -1;
                    }
                }
                // The new entry's comentario and id_comentario are not set here; crearReportes
                // passes whatever they hold to the report's controlComentario.
                listaActividades[idx].asignados.Add(temp);

                // asignado together with enUso makes crearReportes include this activity.
                listaActividades[idx].asignado = true;

                panelAsignar.SetActive(false);
                // Goes straight to the summary, rebuilding all reports including the new entry.
                boton_finalizar();
            }


        }
        else
        {
            asignar_notificacíon.text = "Debes asignar una pareja";
        }

    }

    public void agregar_Trabajador(objetos_asignar asig)
    {
        // The worker with the picked ID is switched on and shown, and the passed component is
        // marked usando and stored on that toggle's disable_toggle.
        for (int i=0;i<listaTrabajadores.Count;i++)
        {
            if (listaTrabajadores[i].ID==asig.ID)
            {
                asig.usando = true;
                listaTrabajadores[i].objeto.GetComponent<disable_toggle>().asignar = asig;
                listaTrabajadores[i].objeto.GetComponent<Toggle>().isOn = true;
                listaTrabajadores[i].objeto.SetActive(true);
                break;
            }
        }

        // Counts all toggled workers after the addition; with y = 2 the second pick disables the
        // search input, and a later call with fewer than 2 toggled enables it again.
        var contador = 0;
        for (int j = 0; j < listaTrabajadores.Count; j++)
        {
            if (listaTrabajadores[j].objeto.GetComponent<Toggle>().isOn == true)
            {
                contador++;
            }
        }

        if (contador>=trabajadoresPorActividad.y)
        {
            GetComponent<buscar>().inputTrabajadores.interactable = false;
        }
        else
        {
 
         GetComponent<buscar>().inputTrabajadores.interactable = true;
        }

    }

    /// <summary>
    /// Empties the workers and zeroes the amount of every assignment of the activity, but keeps the
    /// entries in asignados. Reports share these worker lists by reference, so rows already built
    /// lose their workers too; asignado false keeps the activity out of the next crearReportes.
    /// </summary>
    public void clear_actividad(int id)
    {
        for(int i=0;i<listaActividades.Count;i++)
        {
            if(listaActividades[i].ID == id)
            {
                for(int j=0;j<listaActividades[i].asignados.Count;j++)
                {
                    listaActividades[i].asignados[j].ID_trabajadores.Clear();
                    listaActividades[i].asignados[j].avance = 0;
                }
                listaActividades[i].asignado = false;
                break;
            }
        }
    }

    public void boton_finalizar()
    {
        panelActividades.SetActive(false);
        panelResumen.SetActive(true);

        crearReportes();
    }

    public void crearReportes()
    {
        // Children are destroyed from the last down to index 1, so the first child of
        // contenedorReportes stays. Destroy takes effect at the end of the frame, so old rows
        // still exist while new ones are added.
        for(int i=contenedorReportes.childCount-1;i>0;i--)
        {
            Destroy(contenedorReportes.GetChild(i).gameObject);
        }

        listaReportes.Clear();

        for( int i=0;i< listaActividades.Count; i++)
        {
            // One report is made per assignment of each activity that is both in use and assigned.
            if (listaActividades[i].enUso == true && listaActividades[i].asignado == true)
            {
                for (int j = 0; j < listaActividades[i].asignados.Count; j++)
                {

                    var gObjReport = Instantiate(objetoReporte, contenedorReportes);
                    // The report's ID is the activity ID and ID_actividad is the assignment's ID;
                    // borrar_reporte takes them in that order.
                    listaReportes.Add(new ID_reportes(listaActividades[i].ID,gObjReport));
                    var idx = listaReportes.Count - 1;

                    listaReportes[idx].ID_actividad = listaActividades[i].asignados[j].ID;
                    listaReportes[idx].asignado = listaActividades[i].asignado;
                    listaReportes[idx].avance = listaActividades[i].asignados[j].avance;
                    listaReportes[idx].enUso = listaActividades[i].enUso;
                    // The worker list is shared with the assignment, not copied.
                    listaReportes[idx].ID_trabajadores = listaActividades[i].asignados[j].ID_trabajadores;
                    //valores del reporte almacenados
                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().nombre.text = listaActividades[i].objeto.GetComponent<objetos_asignar>().nombre.text+" - COD: "+ listaActividades[i].objeto.GetComponent<objetos_asignar>().codigo.text;
                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().unidad_de_medida = listaActividades[i].objeto.GetComponent<objetos_asignar>().unidad_de_medida;
                    listaReportes[idx].objeto.GetComponent<controlComentario>().cargar_comentario(listaActividades[i].asignados[j].comentario);
                    listaReportes[idx].objeto.GetComponent<controlComentario>().cargar_id_comentario(listaActividades[i].asignados[j].id_comentario);
                    listaReportes[idx].objeto.GetComponent<controlComentario>().editarComentario(false);
                    listaReportes[idx].objeto.GetComponent<controlComentario>().texto_aux.text = listaActividades[i].asignados[j].comentario;

                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().rendimiento = listaActividades[i].objeto.GetComponent<objetos_asignar>().rendimiento;
                    listaReportes[idx].objeto.GetComponent<avance>().avance_esperado = listaActividades[i].objeto.GetComponent<objetos_asignar>().rendimiento;
                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().avance.text = "AVANCE: " + listaActividades[i].asignados[j].avance + " " + listaActividades[i].objeto.GetComponent<objetos_asignar>().unidad_de_medida;
                    int num;
                    // avance goes through its string form into an int; text that does not parse as
                    // an int leaves num at 0.
                    int.TryParse(listaActividades[i].asignados[j].avance.ToString(),out num);
                    listaReportes[idx].objeto.GetComponent<avance>().avance_reportado = num;

                    var id = listaReportes[idx].ID;
                    var idActividad = listaReportes[idx].ID_actividad;
                    // id and idActividad are copied per report so each delete button keeps its own
                    // pair.
                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().borrar.onClick.AddListener(delegate { borrar_reporte(id, idActividad); });

                    // Worker labels are cleared first, so a label stays empty when no worker ID
                    // matches datos.Trabajadores.
                    if (listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Text>()!= null)
                    {
                        listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Text>().text = string.Empty;
                    }
                    if (listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton02.GetComponent<Text>() != null)
                    {
                        listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton02.GetComponent<Text>().text = string.Empty;
                    }
                    if (listaReportes[idx].ID_trabajadores.Count>=1)
                    {
                        for(int k = 0;k< datos.Trabajadores.Count; k++)
                        {
                            if (datos.Trabajadores[k].id== listaReportes[idx].ID_trabajadores[0])
                            {
                                listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton01.GetComponent<Text>().text =datos.Trabajadores[k].nombre+" "+ datos.Trabajadores[k].apellido;

                                if (datos.Trabajadores[k].cargo.ToLower()=="maestro")
                                {
                                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton01.GetComponentInChildren<Image>().sprite = maestro;
                                }
                                else if (datos.Trabajadores[k].cargo.ToLower() == "ayudante")
                                {
                                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton01.GetComponentInChildren<Image>().sprite = ayudante;
                                }

                                break;
                            }
                        }

                        // A second name is shown only when exactly two workers are listed; with
                        // three or more, only the first appears.
                        if (listaReportes[idx].ID_trabajadores.Count == 2)
                        {
                            for (int k = 0; k < datos.Trabajadores.Count; k++)
                            {
                                if (datos.Trabajadores[k].id == listaReportes[idx].ID_trabajadores[1])
                                {
                                    listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton02.GetComponent<Text>().text = datos.Trabajadores[k].nombre + " " + datos.Trabajadores[k].apellido;
                                    if (datos.Trabajadores[k].cargo.ToLower() == "maestro")
                                    {
                                        listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton02.GetComponentInChildren<Image>().sprite = maestro;
                                    }
                                    else if (datos.Trabajadores[k].cargo.ToLower() == "ayudante")
                                    {
                                        listaReportes[idx].objeto.GetComponent<objetos_asignar>().Boton02.GetComponentInChildren<Image>().sprite = ayudante;
                                    }
                                    break;
                                }
                            }
                        }

                    }

                    listaReportes[idx].objeto.SetActive(true);
                }
            }

            
        }
    }

    /// <summary>
    /// Removes the assignment with ID idActividad from the activity with ID id and rebuilds the
    /// summary. The activity keeps asignado true even when its list becomes empty, and then yields
    /// no reports.
    /// </summary>
    public void borrar_reporte(int id,int idActividad)
    {
        for(int i=0;i<listaActividades.Count;i++)
        {
            if (listaActividades[i].ID==id)
            {
                for(int j=0;j< listaActividades[i].asignados.Count;j++)
                {
                    if (listaActividades[i].asignados[j].ID == idActividad)
                    {
                        listaActividades[i].asignados.RemoveAt(j);
                        // Rebuilding destroys, at the end of the frame, the row whose button
                        // called this method.
                        boton_finalizar();
                        break;
                    }
                }
               
            }
        }
    }

    public void boton_finalizar_resumen()
    {
        // With no reports the button does nothing.
        if (listaReportes.Count>=1)
        {
            // The same timestamp goes into fecha_app and, reformatted, into the file name.
            var date = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            // The JSON is built by string concatenation. The comment is the only free text, so its
            // backslashes, quotes and line breaks are escaped.
            string values = "{\"token\":\""+PlayerPrefs.GetString("token")+ "\",\"fecha_app\": \"" + date + "\",\"Actividades\": [";

            for (int i = 0; i < listaReportes.Count; i++)
            {
                
                // Each entry sends the activity ID as id_actividad and the amount as valor, all as
                // JSON strings. With workers 3 and 9 an entry ends in "Usuarios":
                // {"1":"3","2":"9"}}.
                values += "{" +
                         "\"id_actividad\": \"" + listaReportes[i].ID + "\"," +
                         "\"valor\": \"" + listaReportes[i].avance + "\"," +
                         "\"comentario\":\"" + new StringBuilder(listaReportes[i].objeto.GetComponent<controlComentario>().cometary)
                             .Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t") + "\"," +
                         "\"id_comentario\":\"" + listaReportes[i].objeto.GetComponent<controlComentario>().id_comentary + "\"," +
                         "\"Usuarios\": {";

                // Workers are written as an object keyed "1", "2" and so on. The object is closed
                // after the loop, so a report with an empty worker list writes "Usuarios": {}.
                for (int j = 0; j < listaReportes[i].ID_trabajadores.Count; j++)
                {
                    if (j < listaReportes[i].ID_trabajadores.Count - 1)
                    {
                        values += "\"" + (j + 1) + "\":\"" + listaReportes[i].ID_trabajadores[j] + "\",";

                    }
                    else
                    {
                        values += "\"" + (j + 1) + "\":\"" + listaReportes[i].ID_trabajadores[j] + "\"";
                    }

                }
                values += "}";

                // Entries are separated by commas; the last one also closes the Actividades array
                // and the root object with }]}.
                if (i < listaReportes.Count - 1)
                {
                    values += "}" + ",";
                }
                else
                {
                    values += "}]}";
                }
            }

            // The panels switch before writing, so the final panel is shown even if saving or
            // starting the upload fails.
            panelResumen.SetActive(false);
            panelFinal.SetActive(true);


            // Dropping slashes and colons and turning the space into a dash gives a
            // yyyyMMdd-HHmmss suffix, so the file is named token-yyyyMMdd-HHmmss.
            date = date.Replace("/", string.Empty).Replace(":", string.Empty).Replace(" ", "-");

            var path = PlayerPrefs.GetString("token")+"-"+ date;

            try
            {
            string pathToFiles = Application.persistentDataPath+"/TEMP/";
            

					
					// TEMP under persistentDataPath is created on first use; WriteAllText
					// overwrites a file with the same name.
					if (!Directory.Exists(pathToFiles))
					{
						Directory.CreateDirectory(pathToFiles);
					}
					System.IO.File.WriteAllText(pathToFiles+path,values);

					// The upload coroutine of the first subir_datos found runs on this component;
					// if none exists, the index throws after the file is written and the catch
					// logs it.
					var subir = FindObjectsOfType<subir_datos>();
					StartCoroutine(subir[0].subirArchivos());
			}
			catch(System.Exception ex)
			{
				Debug.LogError(ex);
			}

        }
    }

}
/// <summary>
/// Serializable so JsonUtility and the inspector can serialize its public user field, which starts
/// as a new usuario rather than null.
/// </summary>
[System.Serializable]
public class Cliente
{

    public usuario user = new usuario();
}
