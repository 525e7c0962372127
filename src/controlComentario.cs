using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ties one report's comment to the shared comment panel and tints its icon by whether the panel
/// input holds text.
/// </summary>
public class controlComentario : MonoBehaviour
{
	public  string  cometary; //Variable que representas el texto del comentario
    public  int     id_comentary;//Valor que representa el id del comentario que se encuentra en la base de datos
    public  Image   imagenToggle; //Valor que representa la imagen que posee el icono de comentario
    public  Color   sinComentario; 
    public  Color   conComentario;
    public  control_Obras obras;//Variable que representa el control de obras en uso
    public  GameObject panel_comentario;//Variable que representa en sí el apartado de comentarios que aparece en pantalla cuando se le realiza un clic
    public  bool    active;

    public  Text texto_aux; //Variable que representa ell texto que se escribe dentro del input del panel

    /// <summary>
    /// Relies on active matching the panel's real state, since on() and off() both send the same
    /// Onclick to the panel.
    /// </summary>
    public void on_click() //Función que determina si está encendido o apagado el comentario, y le realiza sus cambios respectivos para ocultar o mostrar dicho comentario
    {
        if (!active)
        {
            on();
        }
        else
        {
            off();
        }
    }


    public void on()  //funcion que prende el comentario
    {
        panel_comentario.GetComponent<control_animacion>().Onclick();
        // Points the shared panel at this component before loading its text and id, so the panel
        // works with whichever comment was opened last.
        panel_comentario.GetComponent<mostrarComentario>().m_control_comentario = gameObject.GetComponent<controlComentario>();
        panel_comentario.GetComponent<mostrarComentario>().escribir_comentario(cometary);
        panel_comentario.GetComponent<mostrarComentario>().escribir_id_comentario(id_comentary);
        panel_comentario.GetComponent<mostrarComentario>().consulta();
        active = true;
    }

    public void off() //funcion que apaga el comentario
    {
        panel_comentario.GetComponent<control_animacion>().Onclick();
        active = false;
    }

    public void cargar_comentario(string insert_comentario) //funcion que carga el comentario
    {
        cometary = insert_comentario;
    }

    public void cargar_id_comentario( int insert_id_comentario ) //funcion que carga el id del comentario
    {
        id_comentary = insert_id_comentario;
    }

    public void Update() //La cual en cada actualización mostrará la imagen del objeto en tonalidades distintas (según si posee un comentario o no).
    {
        // The colour follows texto_aux, not cometary, so an empty input shows sinComentario even
        // when cometary holds text.
        if (texto_aux.text == string.Empty)
        {
            imagenToggle.color = sinComentario;
        }
        else
        {
            imagenToggle.color = conComentario;
        }
    }

    /// <summary>
    /// With actualizar false the outer loop condition fails at once and nothing is copied.
    /// </summary>
    public void editarComentario(bool actualizar = true) //Función responsable de modificar un comentario que se encuentre en un reporte
    {
        for (int i = 0; i < obras.listaActividades.Count && actualizar; i++) //buscar en todas las actividades
        {
            if (obras.listaActividades[i].enUso && obras.listaActividades[i].asignado) //busca todas las actividades asignadas
            {
                for (int j = 0; j < obras.listaActividades[i].asignados.Count; j++) //recorrer lista de asignados
                {
                    for (int y = 0; y < obras.listaReportes.Count; y++)
                    {
                        // A report matches when its ID equals the activity ID and its ID_actividad
                        // equals the assigned worker's ID; if several reports match, the last
                        // one's values remain.
                        if (obras.listaActividades[i].ID == obras.listaReportes[y].ID && obras.listaActividades[i].asignados[j].ID == obras.listaReportes[y].ID_actividad)
                        {
                            // Each matching report's objeto must carry a controlComentario.
                            obras.listaActividades[i].asignados[j].comentario = obras.listaReportes[y].objeto.GetComponent<controlComentario>().cometary; //si coinciden los id, actualizar comentario
                            obras.listaActividades[i].asignados[j].id_comentario = obras.listaReportes[y].objeto.GetComponent<controlComentario>().id_comentary; //si coinciden los id, actualizar id del comentario
                        }
                    }
                }
            }
        }
    }
}
