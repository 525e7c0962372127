using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Login scene. Sends rut and password to the server; on success it keeps the session in
/// PlayerPrefs, writes the user's data file for control_Obras and loads the next scene. The
/// counterpart of cerrar_sesion.
/// </summary>
public class iniciar_sesion : MonoBehaviour
{
    public InputField rut;
    public InputField clave;
    public Text mensaje;
    public string servidor; //Dirección del servidor, asignada mediante el Inspector
    public string escena; //Escena que se carga al iniciar sesión

    public void iniciar() //Función del botón "Entrar"
    {
        mensaje.text = string.Empty;
        StartCoroutine(login());
    }

    IEnumerator login()
    {
        Cliente cliente = new Cliente();
        cliente.user.rut = rut.text;
        cliente.user.passapp = clave.text;

        UnityWebRequest www = new UnityWebRequest(servidor + "/login", "POST");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(JsonUtility.ToJson(cliente)));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();

        if (www.result != UnityWebRequest.Result.Success)
        {
            mensaje.text = "No hay conexión con el servidor";
            Debug.LogError(www.error);
            yield break;
        }

        // Any status other than "ok" is the server's refusal, shown as it comes.
        RespuestaData resp = JsonUtility.FromJson<Respuesta>(www.downloadHandler.text).resp;
        if (resp.status != "ok")
        {
            mensaje.text = resp.status;
            yield break;
        }

        PlayerPrefs.SetString("user", rut.text);
        PlayerPrefs.SetString("token", resp.token);
        PlayerPrefs.SetString("nombre", resp.nombre);
        PlayerPrefs.SetString("apellido", resp.apellido);
        PlayerPrefs.SetString("email", resp.email);
        PlayerPrefs.SetString("url", resp.url);

        UnityWebRequest datos = UnityWebRequest.Get(servidor + "/datos?token=" + resp.token);
        yield return datos.SendWebRequest();

        if (datos.result != UnityWebRequest.Result.Success)
        {
            mensaje.text = "No se pudieron cargar los datos";
            Debug.LogError(datos.error);
            yield break;
        }

        // control_Obras.cargarFile reads this file, named after the "user" key.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/" + rut.text, datos.downloadHandler.text);
        SceneManager.LoadScene(escena);
    }
}
