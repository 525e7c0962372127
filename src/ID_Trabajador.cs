/*
 * Serializable record binding an ID and a cargo string to a scene GameObject.
 */
using UnityEngine;

[System.Serializable]
public class ID_Trabajador
{
    public int ID;
    public string cargo;
    public GameObject objeto;

    public ID_Trabajador() { }
    public ID_Trabajador(int id, string Cargo, GameObject obj)
    {
        ID = id;
        cargo = Cargo;
        objeto = obj;
    }
}
