/*
 * Serializable data classes: reporte with two strings, actividades with an id, a valor and a
 * Usuarios list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class reporte
{
    public string token;
    public string fecha_app;
}

[System.Serializable]
public class actividades
{
    public int id_actividad;
    public float valor;
    public List<int> Usuarios;
}
