/*
 * Each frame, turns reported over expected progress into a ratio, shows it as a percent label and
 * a radial fill, and colors the fill by band.
 */
using UnityEngine;
using UnityEngine.UI;

public class avance : MonoBehaviour
{
    public objetos_asignar asignar;
    public int avance_reportado;
    public int avance_esperado;
    public float resultado;
    public string promedi;
    public Image senalado;
    private float prom;
    public Text promedio;

    public void Update()
    {
        // Converting to float first avoids integer division: 3 over 4 gives 0.75, not 0.
        float reportado = avance_reportado;
        float esperado = avance_esperado;

        resultado = reportado / esperado;

        prom = resultado * 100;
        promedi = prom.ToString();
        promedio.text = promedi + "%";

        senalado.fillAmount = resultado;

        // Cuts the label to three characters, so 150.5 shows as 150%.
        if (promedi.Length > 3)
        {
            promedio.text = promedi.Substring(0,3) + "%";
        }

        // A ratio of zero or below matches no band and keeps the previous color; exactly 0.75
        // falls in orange.
        if (resultado > 0f && resultado <= 0.5)
        {
            senalado.color = new Color(1, 0, 0, 1);//RED
        }
        else if (resultado > 0.5 && resultado <= 0.75)
        {
            senalado.color = new Color(1, 0.5f, 0, 1);//ORANGE
        }   
        else if (resultado > 0.75 && resultado < 1)
        {
            senalado.color = new Color(1, 0.85f, 0, 1); //YELLOW
        }
        else if (resultado >= 1)
        {
            senalado.color = new Color(0, 0.6f, 0, 1);//GREEN
        }
    }
}
