/*
 * Filters three UI lists held by control_Obras as the user types: obras by name prefix,
 * actividades in use by name or code prefix, and trabajadores by name, code, or code without dots
 * and dashes. Every frame revisarTrabajadores counts selected worker toggles and locks the worker
 * search once the limit is reached, and buscar_trabajadores only acts while that input stays
 * interactable. Each reset clears its field and reruns its filter so every entry matches the empty
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class buscar : MonoBehaviour
{
    public control_Obras obras;
    public InputField inputObras;
    public Image iconoInputObras;

    public InputField inputActividades;
    public Image iconoInputActividades;

    public InputField inputTrabajadores;
    public ScrollRect scrollTrabajadores;
    public Image iconoInputTrabajadores;

    public Sprite iconoBuscar;
    public Sprite iconoCancelar;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Se corre en el update para que el buscador de trabajadores
        //siempre este activo mientras no se llegue al maximo de seleccionados en una actividad.
        revisarTrabajadores();
    }


    /// <summary>
    /// Counts toggles that are on in listaTrabajadores; at or above the y component of
    /// trabajadoresPorActividad it disables the input, hides the results and returns false,
    /// otherwise it re-enables the input, leaves the scroll as it is and returns true. With y = 3,
    /// three checked toggles lock the search.
    /// </summary>
    public bool revisarTrabajadores()
    {
        int i = 0;
        for (int j = 0; j < obras.listaTrabajadores.Count; j++)
        {
            if(obras.listaTrabajadores[j].objeto.GetComponent<Toggle>().isOn == true)
            {
                i++;
            }
        }

        if(i >= obras.trabajadoresPorActividad.y)
        {
            inputTrabajadores.interactable = false;
            scrollTrabajadores.gameObject.SetActive(false);
            iconoInputTrabajadores.sprite = iconoBuscar;
            iconoInputTrabajadores.raycastTarget = false;
            return false;
        }

        inputTrabajadores.interactable = true;
        return true;
    }



        public void buscar_obras()
    {
        // An empty query shows the search icon; any text shows the cancel icon.
        if (inputObras.text == string.Empty)
        {
            iconoInputObras.sprite = iconoBuscar;
        }
        else
        {
            iconoInputObras.sprite = iconoCancelar;
        }

        // Matching is a case-insensitive prefix test on the first child Text, so an empty query
        // shows every obra.
        for (int i = 0; i< obras.listaObras.Count; i++)
        {
            string nombre =  obras.listaObras[i].objeto.GetComponentInChildren<Text>().text.ToLower();

            if(nombre.StartsWith(inputObras.text.ToLower()) == true)
            {
                obras.listaObras[i].objeto.SetActive(true);
            }
            else
            {
                obras.listaObras[i].objeto.SetActive(false);
            }
        }
    }

    public void reset_obras()
    {
        inputObras.text = string.Empty;
        buscar_obras();
        // Makes the icon stop receiving clicks once the field is empty.
        iconoInputObras.raycastTarget = false;
    }


    public void buscar_actividades()
    {
        if (inputActividades.text == string.Empty)
        {
            iconoInputActividades.sprite = iconoBuscar;
        }
        else
        {
            iconoInputActividades.sprite = iconoCancelar;
        }

        for (int i = 0; i < obras.listaActividades.Count; i++)
        {
            // Name and code come from the first and second children of the item's first child, so
            // the prefab hierarchy must keep that order.
            string nombre = obras.listaActividades[i].objeto.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.ToLower();
            string codigo = obras.listaActividades[i].objeto.transform.GetChild(0).GetChild(1).GetComponent<Text>().text.ToLower();
            // Entries that are not enUso are skipped and keep whatever active state they already
            // had.
            if (obras.listaActividades[i].enUso == true)
            {
                if (nombre.StartsWith(inputActividades.text.ToLower()) == true || codigo.StartsWith(inputActividades.text.ToLower()) == true)
                {
                    obras.listaActividades[i].objeto.SetActive(true);
                }
                else
                {
                    obras.listaActividades[i].objeto.SetActive(false);
                }
            }
        }
    }

    public void reset_actividades()
    {
        inputActividades.text = string.Empty;
        buscar_actividades();
        iconoInputActividades.raycastTarget = false;
    }



    public void buscar_trabajadores(bool activarScroll = true)
    {
        // Does nothing while revisarTrabajadores has locked the input.
        if (inputTrabajadores.interactable == true)
        {
            scrollTrabajadores.gameObject.SetActive(activarScroll);
            // Only an empty query with the scroll hidden resets the icon to search and disables
            // its clicks; otherwise the cancel icon stays clickable.
            if (inputTrabajadores.text == string.Empty && activarScroll == false)
            {
                iconoInputTrabajadores.sprite = iconoBuscar;
                iconoInputTrabajadores.raycastTarget = false;
            }
            else
            {
                iconoInputTrabajadores.sprite = iconoCancelar;
                iconoInputTrabajadores.raycastTarget = true;
            }
            

            for (int i = 0; i < obras.listaTrabajadoresEx.Count; i++)
            {
                string nombre = obras.listaTrabajadoresEx[i].objeto.GetComponent<objetos_asignar>().nombre.text.ToLower();
                string codigo = obras.listaTrabajadoresEx[i].objeto.GetComponent<objetos_asignar>().codigo.text.ToLower();

                // Dots and dashes are stripped from both sides, so a code 12.345.678-9 is found by
                // typing 12345 or 123456789.
                string rut = codigo.Replace(".", string.Empty);
                rut = rut.Replace("-", string.Empty);

                string inputT = inputTrabajadores.text.ToLower().Replace(".", string.Empty);
                inputT = inputT.Replace("-", string.Empty);

                if (nombre.StartsWith(inputTrabajadores.text.ToLower()) == true || codigo.StartsWith(inputTrabajadores.text.ToLower()) == true || rut.StartsWith(inputT) == true)
                   {
                    // Matching workers whose usando flag is set stay hidden.
                    if (obras.listaTrabajadoresEx[i].objeto.GetComponent<objetos_asignar>().usando == false)
                    {
                        obras.listaTrabajadoresEx[i].objeto.SetActive(true);
                    }
                    else
                    {
                        obras.listaTrabajadoresEx[i].objeto.SetActive(false);
                    }
                }
                else
                {
                    obras.listaTrabajadoresEx[i].objeto.SetActive(false);
                }
            }
        }

    }

    public void reset_trabajadores()
    {
        inputTrabajadores.text = string.Empty;
        // Passing false hides the results list and, with the empty text, restores the search icon;
        // nothing happens if the input is locked.
        buscar_trabajadores(false);
    }

}
