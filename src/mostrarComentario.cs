using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared comment panel. It shows the comment of the report row that opened it, and a comment
/// picked from the list, or cleared, becomes that row's comment.
/// </summary>
public class mostrarComentario : MonoBehaviour
{
    public controlComentario m_control_comentario; //Reporte que abrió el panel
    public Text texto; //Texto del comentario que se muestra en el panel

    public void escribir_comentario(string comentario)
    {
        texto.text = comentario;
        if (m_control_comentario == null) { return; }
        m_control_comentario.cargar_comentario(comentario);
        // The row's icon colour follows texto_aux.
        m_control_comentario.texto_aux.text = comentario;
        consulta();
    }

    public void escribir_id_comentario(int id_comentario)
    {
        if (m_control_comentario == null) { return; }
        m_control_comentario.cargar_id_comentario(id_comentario);
        consulta();
    }

    /// <summary>
    /// Copies every report row's comment into its activity's assignments, so it stays when the
    /// summary is rebuilt.
    /// </summary>
    public void consulta()
    {
        m_control_comentario.editarComentario();
    }
}
