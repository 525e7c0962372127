/*
 * Serializable pair of an ID and a GameObject, with one constructor.
 */
using UnityEngine;

[System.Serializable]
public class ID_comentarios
{
    public int ID;
    public GameObject COMENTARIO;

    public ID_comentarios(int id, GameObject obj)
    {
        ID = id;
        COMENTARIO = obj;
    }
}
