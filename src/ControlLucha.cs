using UnityEngine;

public class ControlLucha : MonoBehaviour
{
    public int tiempoRonda = 99;

    float ultimoTiempoActualizado;
    bool inicioLucha;
    bool finLucha;

    public Luchador jugador1;
    public Luchador jugador2;
    public ControlBanner banner;
    public AudioSource musicaJugador;
    public AudioClip musicaFondo;

    // Start is called before the first frame update
    void Start()
    {
        // Fighters stay disabled until this banner finishes; Update then enables them and starts
        // the music.
        banner.mostrarInicioRonda();
    }

    // Update is called once per frame
    void Update()
    {
        //Iniciar lucha
        if (!inicioLucha && !banner.estaAnimando)
        {
            inicioLucha = true;
            jugador1.enable = true;
            jugador2.enable = true;
            //Iniciar musica
            Utilitarios.reproducirSonido(musicaFondo, musicaJugador);
        }


        if (inicioLucha && !finLucha)
        {
            //Actualiza el tiempo de la ronda segundo por segundo
            if (tiempoRonda > 0 && Time.time - ultimoTiempoActualizado > 1.0f)
            {
                tiempoRonda--;
                ultimoTiempoActualizado = Time.time;
                if (tiempoRonda == 0)
                {
                    finTiempo();
                }
            }

            // Player 1 is checked first, so if both reach zero in the same frame the result is a
            // defeat.
            if (jugador1.porcentajeVida <= 0.0f)
            {
                banner.mostrarDerrota();
                finLucha = true;
            }
            else if (jugador2.porcentajeVida <= 0.0f)
            {
                banner.mostrarVictoria();
                finLucha = true;
            }
        }
    }


    void finTiempo()
    {
        //Mata al jugador con menos vida
        if (jugador1.porcentajeVida > jugador2.porcentajeVida)
        {
            jugador2.vida = 0;
        }
        else
        {
            jugador1.vida = 0;
        }
    }


}
