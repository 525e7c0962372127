/*
 * Serializable data holders pairing an ID with a scene GameObject, usage flags and a list of
 * actividadAsignada entries that carry progress, a comment and worker IDs.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ID_Actividades
{
    public int ID;
    public bool enUso;
    public GameObject objeto;
    public bool asignado;
    /// <summary>
    /// Initialized inline so a new instance starts with an empty list, not null.
    /// </summary>
    public List<actividadAsignada> asignados = new List<actividadAsignada>();

    public ID_Actividades() { }
    public ID_Actividades(int id, GameObject obj)
    {
        ID = id;
        objeto = obj;
    }
}

[System.Serializable]
public class actividadAsignada
{
    public int ID;
    public float avance;
    public string comentario;
    public int id_comentario;
    public List<int> ID_trabajadores = new List<int>();
}
