/*
 * Plays the round-start, victory and defeat banners through Animator triggers, and plays voice
 * clips on this object's AudioSource. Each show call sets animando, and animacionTerminada clears
 * it, so estaAnimando tells callers whether a banner is still running.
 */
using UnityEngine;

public class ControlBanner : MonoBehaviour
{
    Animator animator;
    AudioSource audioJugador;
    bool animando;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        audioJugador = GetComponent<AudioSource>();
    }

    public void mostrarInicioRonda()
    {
        animando = true;
        animator.SetTrigger("Mostrar_Inicio_Ronda");
    }

    public void mostrarVictoria()
    {
        animando = true;
        animator.SetTrigger("Mostrar_Victoria");
    }

    public void mostrarDerrota()
    {
        animando = true;
        animator.SetTrigger("Mostrar_Derrota");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void iniciarVoz(AudioClip voz)
    {
        Utilitarios.reproducirSonido(voz, audioJugador);
    }

    /// <summary>
    /// Unless this is called when a banner ends, estaAnimando stays true.
    /// </summary>
    public void animacionTerminada()
    {
        animando = false;
    }

    public bool estaAnimando { get { return animando; } }
}
