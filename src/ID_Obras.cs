/*
 * Serializable pair binding an ID to a scene GameObject.
 */
using UnityEngine;

[System.Serializable]
public class ID_Obras
{
    public int ID;
    public GameObject objeto;

    public ID_Obras() { }
    public ID_Obras(int id, GameObject obj)
    {
        ID = id;
        objeto = obj;
    }
}
