using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class disable_toggle : MonoBehaviour //Función responsable del comportamiento de un "toggle", hace que aparezca un objeto u otro, o en su defecto hace invisible un toggle.
{
	public Toggle toggle;
	public bool invertirFuncion = false;
    public objetos_asignar asignar;
    public GameObject objeto;

    public void revisar() 
	{ 
		if(asignar != null)
        {
            asignar.usando = toggle.isOn; 
        }
		// With invertirFuncion false the toggle stays visible while on; with true, while off.
		toggle.gameObject.SetActive (toggle.isOn == !invertirFuncion ); //Obtiene el estado del toggle, sea encendido o apagado

	}
	
    public void activarObjeto()
    {
        objeto.SetActive(toggle.isOn == !invertirFuncion);
    }

    public void revisar_2() { StartCoroutine(borrar()); }

	IEnumerator borrar()
	{
		// After the 0.1 s wait isOn is read again rather than assumed false, so usando and
		// visibility reflect any change made meanwhile.
		toggle.isOn = false;
        yield return new WaitForSeconds(.1f);
        if (asignar != null) { asignar.usando = toggle.isOn; }
        toggle.gameObject.SetActive(toggle.isOn == !invertirFuncion); //Obtiene el estado del toggle, sea encendido o apagado
    }
}
