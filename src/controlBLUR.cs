using UnityEngine;

public class controlBLUR : MonoBehaviour //Función responsable de determinar el tamaño del Blur de la aplicación
{
	public Material material;
	[Range(0f,20f)]
	public float size = 0;

	void Start () 
	{	
	}

	void Update () 
	{
		// Materials with any other shader are left untouched.
		if (material.shader.name == "Custom/BLUR") //Si el nombre del shader del material es el asignado para el blur realiza la siguiente acción
		{
			// Writes only on change, not every frame; Range limits the Inspector slider only, not
			// values set from code.
			if (material.GetFloat ("_Size") != size) //Si el size del objeto y el size dentro de la función anterior es distinto, se realiza el tamaño del Blur igual al que quieres tener.
			{
				material.SetFloat ("_Size", size); 
			}
		}
	}
}
