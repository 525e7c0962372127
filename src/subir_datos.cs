using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends every report saved under persistentDataPath/TEMP/ to the server. A report the server
/// accepts is deleted; one it refuses, or that cannot be sent, stays for the next try.
/// </summary>
public class subir_datos : MonoBehaviour
{
    public string servidor; //Dirección del servidor, asignada mediante el Inspector

    public IEnumerator subirArchivos()
    {
        string pathToFiles = Application.persistentDataPath + "/TEMP/";
        if (!Directory.Exists(pathToFiles))
        {
            yield break;
        }

        foreach (string archivo in Directory.GetFiles(pathToFiles))
        {
            UnityWebRequest www = new UnityWebRequest(servidor + "/reporte", "POST");
            www.uploadHandler = new UploadHandlerRaw(File.ReadAllBytes(archivo));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");

            yield return www.SendWebRequest();

            if (www.result == UnityWebRequest.Result.Success)
            {
                File.Delete(archivo);
            }
            else
            {
                Debug.LogError("No se pudo subir " + Path.GetFileName(archivo) + ": " + www.error + " " + www.downloadHandler.text);
            }
        }
    }
}
