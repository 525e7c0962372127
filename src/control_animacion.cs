/*
 * Flips the Animator bool "activo" on each click and mirrors it in the activo field, which Onclick
 * reads to choose the next state.
 */
using UnityEngine;

public class control_animacion : MonoBehaviour
{
    public Animator anim;
    public bool activo;


    public void Onclick()
    {
        if (!activo)
        {
            on();
        }
        else
        {
            off();
        }
    }

    public void on()
    {
        anim.SetBool("activo", true);
        activo = true;
    }

    public void off()
    {
        anim.SetBool("activo", false);
        activo = false;
    }
}
