/*
 * Serializable login shapes: usuario holds credentials, and Respuesta wraps the reply's fields
 * inside one nested resp object.
 */
using UnityEngine;

[System.Serializable]
public class usuario
{
    public string rut;
    public string passapp;
}


[System.Serializable]
public class RespuestaData
{
	public string status;
	public string token;
	public string nombre;
	public string apellido;
	public string rut;
	public string email;
	public string url;
}

[System.Serializable]
public class Respuesta
{
	public RespuestaData resp;
}
