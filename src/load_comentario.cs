using UnityEngine;
using UnityEngine.UI;


public class load_comentario : MonoBehaviour
{
    public string coment;
    public int    id_coment;
    public mostrarComentario mostrar;
    public bool activo;

    /// <summary>
    /// activo flips only after on() or off() has run, and tracks only this component's own clicks.
    /// </summary>
    public void Onclick() //Si está encendido o apagdo la variable bool "activo", la cuál será la responsable de determinar el estado del "switch" de los comentarios en la app.
    {
        if (!activo) { on(); activo = true; } 
        else    { off(); activo = false; }
    }

    public void on() //Función responsable de prender el "switch" de los comentarios
    {
        mostrar.escribir_comentario(coment);
        mostrar.escribir_id_comentario(id_coment);
    }

    public void off() //Función responsable de apagar el interruptor de los comentarios
    {
        // Clears the panel with empty text and id 0; coment and id_coment stay stored for the next
        // on().
        mostrar.escribir_comentario(string.Empty); //Función que determina que debe desaparecer el texto del mensaje al apagar el interruptor
        mostrar.escribir_id_comentario(0);
    }

    /// <summary>
    /// Only stores the text; the panel shows it on the next on().
    /// </summary>
    public void load_coment(string text) //Función responsable de actualizar un comentario en una actividad selecciona
    {
        coment = text;
    }

    public void load_id(int id) //Función responsable de actualizar el id de un comentario
    {
        id_coment = id;
    }

    void Update()
    {
    }
}
