/*
 * Serializable record tying an ID and ID_actividad to a GameObject, with usage flags, avance
 * progress and a worker ID list.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class ID_reportes
{
    public int ID;
    public int ID_actividad;
    public bool enUso;
    public GameObject objeto;
    public bool asignado;
    public float avance;
    public List<int> ID_trabajadores = new List<int>();

    public ID_reportes() { }
    public ID_reportes(int id, GameObject obj)
    {
        ID = id;
        objeto = obj;
    }
}
