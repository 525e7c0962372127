using UnityEngine;
using UnityEngine.SceneManagement;

public class cerrar_sesion : MonoBehaviour
{
    public string escena;
    public string url;

    /// <summary>
    /// The "url" key is not deleted, so open_url still reads it after logout.
    /// </summary>
    public void cerrar() //Función responsable de eliminar las constantes asignadas al inicio de sesión (en caso de existir), la cual se utilizará solo para cerrar sesión.
    {
        PlayerPrefs.DeleteKey("user");
        PlayerPrefs.DeleteKey("token");
        PlayerPrefs.DeleteKey("nombre");
        PlayerPrefs.DeleteKey("apellido");
        PlayerPrefs.DeleteKey("email");
        SceneManager.LoadScene("Login"); //Carga la escena "Login", en este caso sería cerrar sesión en la app.
    }

    public void load_scene() 
    {
        SceneManager.LoadScene(escena); //Función responsable de cargar la escena llamada mediante el Inspector de objetos.
    }

    public void open_url() //Función responsable de abrir aplicaciones externas, por ejemplo: Navegador.
    {
        // The Inspector value of url is replaced on every call.
        url = PlayerPrefs.GetString("url");
        Application.OpenURL(url);
    }
}
