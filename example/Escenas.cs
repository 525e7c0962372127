// The app's two scenes, built from its own components and wired as the Inspector would: row
// templates sit inactive in their containers and their buttons carry persistent listeners, so
// that copies keep them. Blank sprites stand in for the art.
using UnityEngine;
using UnityEngine.UI;
using ZenroVex;

/// <summary>
/// Builds each scene's objects in code, setting the fields and listeners that the app's components
/// read.
/// </summary>
public static class Escenas
{
    public const string Login = "Login";
    public const string Principal = "Main";

    public static void Registrar(string servidor)
    {
        // Trailing slashes are dropped, so joined paths such as servidor + "/login" get a single
        // slash: "srv/" becomes "srv".
        servidor = servidor.TrimEnd('/');
        // Each scene name gets a builder lambda that captures the trimmed address.
        Engine.RegisterScene(Login, () => CrearLogin(servidor));
        Engine.RegisterScene(Principal, () => CrearPrincipal(servidor));
    }

    static void CrearLogin(string servidor)
    {
        GameObject canvas = Ui("Canvas", null);
        var login = canvas.AddComponent<iniciar_sesion>();
        login.servidor = servidor;
        // escena names the scene that iniciar_sesion loads after a successful login.
        login.escena = Principal;
        login.rut = Entrada("Rut", canvas);
        login.clave = Entrada("Clave", canvas);
        // The Entrar button calls iniciar by method name through a persistent listener.
        Boton("Entrar", canvas, login, "iniciar");
        login.mensaje = Texto("Mensaje", canvas);
    }

    static void CrearPrincipal(string servidor)
    {
        // The controller is a plain GameObject outside the canvas. It holds control_Obras, buscar
        // and subir_datos together, and busca gets its obras reference here.
        GameObject controlador = new GameObject("Controlador");
        var obras = controlador.AddComponent<control_Obras>();
        var busca = controlador.AddComponent<buscar>();
        controlador.AddComponent<subir_datos>().servidor = servidor;
        busca.obras = obras;
        obras.trabajadoresPorActividad = new Vector2(1, 2);
        // The sprites carry only names, so show can print which of them an Image uses.
        obras.maestro = new Sprite { name = "maestro" };
        obras.ayudante = new Sprite { name = "ayudante" };
        busca.iconoBuscar = new Sprite { name = "buscar" };
        busca.iconoCancelar = new Sprite { name = "cancelar" };

        GameObject canvas = Ui("Canvas", null);
        Texto("Titulo", canvas, "Reporte diario").gameObject.AddComponent<TextSwitcher>();
        obras.nombreUsuario = Texto("Usuario", canvas);

        GameObject sesion = Ui("Sesion", canvas);
        var cerrar = sesion.AddComponent<cerrar_sesion>();
        // escena points at this same Main scene.
        cerrar.escena = Principal;
        Boton("Salir", sesion, cerrar, "cerrar");
        Boton("Web", sesion, cerrar, "open_url");
        Boton("Recargar", sesion, cerrar, "load_scene");
        sesion.AddComponent<RectTransformParentSwitcher>();

        // Comment panel, shared by every report row; the Animator slides it in and out.
        GameObject panelComentarios = Ui("Comentarios", canvas);
        obras.panelComentarios = panelComentarios;
        // control_animacion is handed the Animator added to this same panel. show lists that
        // Animator's bools.
        panelComentarios.AddComponent<control_animacion>().anim = panelComentarios.AddComponent<Animator>();
        var mostrar = panelComentarios.AddComponent<mostrarComentario>();
        mostrar.texto = Texto("Texto", panelComentarios);
        obras.contenedorComentarios = Ui("Lista", panelComentarios).transform;
        // The comment row template is created inactive inside the list.
        GameObject comentario = Ui("Comentario", obras.contenedorComentarios.gameObject, false);
        var carga = comentario.AddComponent<load_comentario>();
        // Every copy of this row reaches the one shared mostrarComentario through this field.
        carga.mostrar = mostrar;
        Texto("numero", comentario);
        Texto("texto", comentario);
        // The click is wired by method name to the row's own load_comentario.
        comentario.AddComponent<Button>().onClick.AddPersistentListener(carga, "Onclick");
        obras.objetoComentarios = comentario;

        // Sites.
        GameObject panelObras = Ui("Obras", canvas);
        obras.panelObras = panelObras;
        // Every change to the search text calls buscar_obras. The Icono button next to it calls
        // reset_obras, and its Image is handed to busca.
        busca.inputObras = Entrada("Buscar", panelObras, busca, "buscar_obras");
        busca.iconoInputObras = Boton("Icono", panelObras, busca, "reset_obras").GetComponent<Image>();
        GameObject lista = Ui("Lista", panelObras);
        var scroll = lista.AddComponent<ScrollRect>();
        obras.contenedorObras = Ui("Contenido", lista).transform;
        // Both casts hold because Ui creates every object with a RectTransform. The list is its
        // own viewport, and Contenido scrolls inside it.
        scroll.viewport = (RectTransform)lista.transform;
        scroll.content = (RectTransform)obras.contenedorObras;
        lista.AddComponent<ScrollRectSwitcher>();
        // Inactive template for a site row: a Toggle plus a Nombre text.
        GameObject obra = Ui("Obra", obras.contenedorObras.gameObject, false);
        obra.AddComponent<Toggle>();
        Texto("Nombre", obra);
        obras.objetoObra = obra;
        // Continuar calls boton_obras, and its object also carries a RectTransformSwitcher.
        Boton("Continuar", panelObras, obras, "boton_obras").gameObject.AddComponent<RectTransformSwitcher>();

        // Activities of the chosen site; crear_Obras adds each row's assign listener.
        GameObject panelActividades = Ui("Actividades", canvas, false);
        obras.panelActividades = panelActividades;
        busca.inputActividades = Entrada("Buscar", panelActividades, busca, "buscar_actividades");
        busca.iconoInputActividades = Boton("Icono", panelActividades, busca, "reset_actividades").GetComponent<Image>();
        obras.contenedorActividades = Ui("Contenido", panelActividades).transform;
        GameObject actividad = Ui("Actividad", obras.contenedorActividades.gameObject, false);
        var filaActividad = actividad.AddComponent<objetos_asignar>();
        GameObject datos = Ui("Datos", actividad);
        filaActividad.nombre = Texto("Nombre", datos);
        filaActividad.codigo = Texto("Codigo", datos);
        filaActividad.rendimento_ideal = Texto("Rendimiento", actividad);
        filaActividad.avance = Texto("Asignaciones", actividad);
        filaActividad.asignar = Boton("Asignar", actividad);
        obras.objetoActividad = actividad;
        // Resumen calls boton_finalizar.
        Boton("Resumen", panelActividades, obras, "boton_finalizar");

        // Assign panel: the value input is also the panel's Boton01.
        GameObject panelAsignar = Ui("Asignar", canvas, false);
        obras.panelAsignar = panelAsignar;
        var filaPanel = panelAsignar.AddComponent<objetos_asignar>();
        filaPanel.nombre = Texto("Actividad", panelAsignar);
        filaPanel.codigo = Texto("Unidad", panelAsignar);
        obras.asignar_valor = Entrada("Valor", panelAsignar);
        // The input's GameObject is stored as Boton01, so the panel's row component refers to it.
        filaPanel.Boton01 = obras.asignar_valor.gameObject;
        obras.asignar_notificacíon = Texto("Aviso", panelAsignar);
        // This listener also stores true as its argument.
        busca.inputTrabajadores = Entrada("Buscar", panelAsignar, busca, "buscar_trabajadores", true);
        busca.iconoInputTrabajadores = Boton("Icono", panelAsignar, busca, "reset_trabajadores").GetComponent<Image>();
        // The results list starts hidden; its ScrollRect is handed to busca.
        GameObject resultados = Ui("Resultados", panelAsignar, false);
        busca.scrollTrabajadores = resultados.AddComponent<ScrollRect>();
        obras.contenedorTrabajadoresEx = Ui("Contenido", resultados).transform;
        GameObject encontrado = Ui("Trabajador", obras.contenedorTrabajadoresEx.gameObject, false);
        var filaEncontrado = Fila(encontrado);
        // The found-worker row passes its own objetos_asignar to agregar_Trabajador as the
        // listener argument.
        encontrado.AddComponent<Button>().onClick.AddPersistentListener(obras, "agregar_Trabajador", filaEncontrado);
        obras.objetoTrabajadorEx = encontrado;
        // Seleccionados holds the rows of chosen workers. Its template is a worker row with a
        // Toggle added.
        obras.contenedorTrabajadores = Ui("Seleccionados", panelAsignar).transform;
        GameObject elegido = Ui("Trabajador", obras.contenedorTrabajadores.gameObject, false);
        Fila(elegido);
        var toggle = elegido.AddComponent<Toggle>();
        var disable = elegido.AddComponent<disable_toggle>();
        disable.toggle = toggle;
        // Marca, with its Image, is the object that disable_toggle controls.
        disable.objeto = Ui("Marca", elegido);
        disable.objeto.AddComponent<Image>();
        // The tick mark follows the toggle; "Quitar" unticks the worker and frees it for the search.
        toggle.onValueChanged.AddPersistentListener(disable, "activarObjeto");
        Boton("Quitar", elegido, disable, "revisar_2");
        obras.objetoTrabajador = elegido;
        // Confirmar calls boton_asignarPareja.
        Boton("Confirmar", panelAsignar, obras, "boton_asignarPareja");
        // Clears the activity the panel was opened for, the one boton_asignarPareja reads.
        Boton("Limpiar", panelAsignar).onClick.AddListener(() => obras.clear_actividad(PlayerPrefs.GetInt("idTempActividad")));
        Volver(panelAsignar, panelActividades);

        // Summary: the row template stays child 0, which crearReportes never destroys.
        GameObject panelResumen = Ui("Resumen", canvas, false);
        obras.panelResumen = panelResumen;
        obras.contenedorReportes = Ui("Contenido", panelResumen).transform;
        GameObject reporte = Ui("Reporte", obras.contenedorReportes.gameObject, false);
        var filaReporte = reporte.AddComponent<objetos_asignar>();
        filaReporte.nombre = Texto("Actividad", reporte);
        filaReporte.avance = Texto("Avance", reporte);
        // Trabajador1 and Trabajador2 are Text objects that serve as the row's Boton01 and
        // Boton02, each with a Cargo image child.
        filaReporte.Boton01 = Texto("Trabajador1", reporte).gameObject;
        Ui("Cargo", filaReporte.Boton01).AddComponent<Image>();
        filaReporte.Boton02 = Texto("Trabajador2", reporte).gameObject;
        Ui("Cargo", filaReporte.Boton02).AddComponent<Image>();
        filaReporte.borrar = Boton("Borrar", reporte);
        // avance reads the row's objetos_asignar, and draws on the Barra Image and the Porcentaje
        // Text.
        var barra = reporte.AddComponent<avance>();
        barra.asignar = filaReporte;
        barra.senalado = Ui("Barra", reporte).AddComponent<Image>();
        barra.promedio = Texto("Porcentaje", reporte);
        var comentar = reporte.AddComponent<controlComentario>();
        comentar.obras = obras;
        comentar.panel_comentario = panelComentarios;
        // Comentar calls on_click. Its Image is handed over as imagenToggle, and the two colours
        // are assigned next to it.
        comentar.imagenToggle = Boton("Comentar", reporte, comentar, "on_click").GetComponent<Image>();
        comentar.sinComentario = new Color(0.6f, 0.6f, 0.6f, 1);
        comentar.conComentario = new Color(0, 0.5f, 1, 1);
        // texto_aux is the Text that mostrarComentario writes a picked comment into.
        comentar.texto_aux = Texto("Comentario", reporte);
        obras.objetoReporte = reporte;
        Volver(panelResumen, panelActividades);
        // Enviar calls boton_finalizar_resumen.
        Boton("Enviar", panelResumen, obras, "boton_finalizar_resumen");

        GameObject panelFinal = Ui("Final", canvas, false);
        obras.panelFinal = panelFinal;
        obras.msje_final = Texto("Mensaje", panelFinal);

        // Background blur, with a switcher on it and on its child.
        GameObject blur = new GameObject("Blur");
        // The shader is found by name. show prints the material's name and its float values.
        blur.AddComponent<controlBLUR>().material = new Material(Shader.Find("Custom/BLUR"));
        blur.AddComponent<TransformSwitcher>();
        GameObject fondo = new GameObject("Fondo");
        fondo.transform.SetParent(blur.transform);
        // TransformSwitcher sits on the parent and TransformParentSwitcher on the child.
        fondo.AddComponent<TransformParentSwitcher>();
    }

    static GameObject Ui(string nombre, GameObject padre, bool activo = true)
    {
        // Every UI object is created with a RectTransform, which the RectTransform casts and
        // switchers rely on.
        var go = new GameObject(nombre, typeof(RectTransform));
        if (padre != null) go.transform.SetParent(padre.transform);
        // Activation is set after parenting. A false here hides a template, and Mostrar then skips
        // it with its subtree.
        go.SetActive(activo);
        return go;
    }

    static Text Texto(string nombre, GameObject padre, string texto = "")
    {
        var t = Ui(nombre, padre).AddComponent<Text>();
        t.text = texto;
        return t;
    }

    static Button Boton(string nombre, GameObject padre, Object destino = null, string metodo = null)
    {
        GameObject go = Ui(nombre, padre);
        // The Image is added before the Button, and the icon buttons are read back through
        // GetComponent<Image>.
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        // Without a destino the button gets no listener here; Asignar, Borrar and Limpiar get
        // theirs elsewhere.
        if (destino != null) b.onClick.AddPersistentListener(destino, metodo);
        return b;
    }

    static InputField Entrada(string nombre, GameObject padre, Object destino = null, string metodo = null, object argumento = null)
    {
        var campo = Ui(nombre, padre).AddComponent<InputField>();
        // onValueChanged fires on every text change, including changes made by the type command. A
        // given argument is stored with the listener.
        if (destino != null) campo.onValueChanged.AddPersistentListener(destino, metodo, argumento);
        return campo;
    }

    // A worker row: name, rut and the role icon.
    static objetos_asignar Fila(GameObject go)
    {
        // A worker row is an objetos_asignar with Nombre and Rut texts, plus a Cargo object whose
        // Image shows the role.
        var fila = go.AddComponent<objetos_asignar>();
        fila.nombre = Texto("Nombre", go);
        fila.codigo = Texto("Rut", go);
        fila.Boton01 = Ui("Cargo", go);
        fila.Boton01.AddComponent<Image>();
        return fila;
    }

    // Back to the previous panel, set up as two persistent SetActive calls.
    static void Volver(GameObject panel, GameObject anterior)
    {
        Button volver = Boton("Volver", panel);
        // Both listeners call SetActive by name on the GameObjects themselves: the first hides
        // this panel, the second shows the previous one.
        volver.onClick.AddPersistentListener(panel, "SetActive", false);
        volver.onClick.AddPersistentListener(anterior, "SetActive", true);
    }
}
