/*
 * Restarts an AudioSource on a new clip from the beginning and plays it once, cutting off whatever
 * was playing.
 */
using UnityEngine;

public class Utilitarios
{
    public static void reproducirSonido(AudioClip clip, AudioSource audiosJugador)
    {
        audiosJugador.Stop();
        audiosJugador.clip = clip;
        audiosJugador.loop = false;
        audiosJugador.time = 0f;
        audiosJugador.Play();
    }
}
