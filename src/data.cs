/*
 * Declares plain serializable data holders for one user's records: datos_user_BD is the root,
 * holding lists of infoObra, trabajador and comentarios, and each infoObra nests its own list of
 * infoActividad.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class infoObra
{
    public int id;
    public string obra;
    public string nombre_proyecto;
    public string nombre_centrocosto;
    public int n_centrocosto;
    /// <summary>
    /// Activities sit inside each work rather than at the root, so reaching an activity means going
    /// through its work first.
    /// </summary>
    public List<infoActividad> Actividad;
}

[System.Serializable]
public class infoActividad
{
	public int id;
	public string nombre;
    public int id_actividad_ren;
    public string unidadmedida;
    public string codigo_actividad;
    public int rendimiento;
}

[System.Serializable]
public class trabajador
{
    public int id;
	public string nombre;
    public string apellido;
    public string rut;
    public string cargo;
}

[System.Serializable]
public class comentarios
{
    public int id;
    public string nombre;
}


[System.Serializable]
public class datos_user_BD
{
    public List<infoObra> Obra;
    public List<trabajador> Trabajadores;
    public List<comentarios> Comentarios;
}
