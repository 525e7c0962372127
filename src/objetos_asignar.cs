using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of one row (site activity, worker or report) and of the assign panel, filled in by
/// control_Obras and read by buscar, disable_toggle and avance.
/// </summary>
public class objetos_asignar : MonoBehaviour
{
    public Text nombre;
    public Text codigo;
    public Text rendimento_ideal;
    public Text avance;

    public Button asignar;
    public Button borrar;

    // An InputField on the assign panel, a role Image on worker rows, a worker-name Text with its
    // role Image on report rows.
    public GameObject Boton01;
    public GameObject Boton02;

    public string unidad_de_medida;
    public int rendimiento;
    public int ID;
    public bool usando;
}
