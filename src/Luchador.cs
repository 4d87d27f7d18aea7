/*
 * Holds a fighter's health, opponent and current state, and each frame feeds the Animator its own
 * and the opponent's health plus keyboard or random-driven inputs. Animator state behaviours write
 * estadoActual back, and invulnerable, defensa and atacando derive from it, so damage and blocking
 * depend on which animation is playing. Input is read only once enable is set.
 */
using UnityEngine;

public class Luchador : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every fighter; vida copies its value at creation, so later changes do
    /// not alter existing vida.
    /// </summary>
    public static float vidaMaxima = 100f;

    public string nombreLuchador;
    public float vida = vidaMaxima;
    public Luchador oponente;
    /// <summary>
    /// Input is ignored until ControlLucha sets this after the start banner finishes.
    /// </summary>
    public bool enable = false;
    public enum TipoJugador { HUMAN, IA };
    public TipoJugador jugador;
    public EstadosLuchador estadoActual;


    protected Animator animator;
    Rigidbody miCuerpo;
    AudioSource audiosJugador;

    //Tiempo Random
    float random;
    float randomTiempo;

    // Start is called before the first frame update
    void Start()
    {
        miCuerpo = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        audiosJugador = GetComponent<AudioSource>();
    }

    //Métodos 
    /////////////////////////////////
    public void UpdateHumanInput()
    {
        //Caminar hacia atrás / Defensa
        if (Input.GetKey(KeyCode.A))
        {
            //Comprobación de ataque del oponente para bloquear
            if (oponente.atacando)
            {
                // Holding A while the opponent attacks blocks instead of retreating.
                animator.SetBool("Caminar atrás", false);
                animator.SetBool("Defensa", true);
            }
            else
            {
                animator.SetBool("Caminar atrás", true);
                animator.SetBool("Defensa", false);
            }
        }
        else
        {
            animator.SetBool("Caminar atrás", false);
            animator.SetBool("Defensa", false);
        }
        //Caminar
        if (Input.GetKey(KeyCode.D))
        {
            animator.SetBool("Caminar alante", true);
        }
        else
        {
            animator.SetBool("Caminar alante", false);
        }

        //Agacharse
        if (Input.GetKey(KeyCode.S))
        {
            animator.SetBool("Agacharse", true);
        }
        else
        {
            animator.SetBool("Agacharse", false);
        }

        //Saltar
        if (Input.GetKeyDown(KeyCode.W))
        {
            // GetKeyDown fires once per press, so triggers are set once rather than every frame
            // the key is held.
            animator.SetTrigger("Saltar");
        }

        //Defensa estaua
        if (Input.GetKey(KeyCode.E))
        {
            // E forces Defensa on even after the A branch cleared it, so this check must stay
            // below that branch.
            animator.SetBool("Defensa", true);
        }

        //Ataque puñetazo
        if (Input.GetKeyDown(KeyCode.P))
        {
            animator.SetTrigger("Puñetazo");
        }

        //Ataque patada
        if (Input.GetKeyDown(KeyCode.K))
        {
            animator.SetTrigger("Patada");
        }

        //Ataque hadoken
        if (Input.GetKeyDown(KeyCode.H))
        {
            animator.SetTrigger("Hadoken");
        }
    }

    public void UpdateIAInput()
    {
        //Bloquear
        animator.SetBool("Defensa", defensa);
        // The AI's choices live in the Animator's transitions, and these parameters are what those
        // transitions read.
        animator.SetBool("Ataque_oponente", oponente.atacando);
        animator.SetFloat("Distancia_oponente", getdistanciaOponente());
        //Generar random cada segundo
        if (Time.time - randomTiempo > 1.0f)
        {
            // Random.value is in [0,1] and is held for a second so that transitions see a stable
            // value.
            random = Random.value;
            randomTiempo = Time.time;
        }
        animator.SetFloat("Aleatorio", random);
    }

    // Update is called once per frame
    void Update()
    {
        //Actualizar la variable vida (barra de vida)
        animator.SetFloat("vida", porcentajeVida);
        //Actualizar la variable vidaOponente
        if (oponente != null)
        {
            animator.SetFloat("vida_oponente", oponente.porcentajeVida);
        }
        else
        {
            // With no opponent, the animator sees full opponent health.
            animator.SetFloat("vida_oponente", 1f);
        }

        if (enable)
        {
            if (jugador == TipoJugador.HUMAN)
            {
                UpdateHumanInput();
            }
            else
            {
                UpdateIAInput();
            }
        }

        //Si no le queda vida, anunciar el evento de muerte.
        if (vida <= 0 && estadoActual != EstadosLuchador.MORIR)
        {
            // Fired every frame until estadoActual becomes MORIR.
            animator.SetTrigger("Muerte");

        }
    }

    float getdistanciaOponente()
    {
        // Only the horizontal gap counts; for example, x values of 2 and -3 give 5.
        return Mathf.Abs(transform.position.x - oponente.transform.position.x);
    }

    public virtual void dañar(float daño)
    {
        //Comprobar si el jugador es invulnerable o si esta en defensa
        if (!invulnerable)
        {
            // Blocking cuts damage to 20%, so 10 becomes 2.
            if (defensa)
            {
                daño = daño * 0.2f;
            }

            // Clamps at zero: vida 5 hit for 8 becomes 0, not -3.
            if (vida >= daño)
            {
                vida -= daño;
            }
            else
            {
                vida = 0;
            }

            //Si le queda vida, inicia la animación de recibir daño
            if (vida > 0)
            {
                // A killing blow skips the hit animation, and Update's Muerte trigger takes over.
                animator.SetTrigger("Recibir golpe");
            }
        }
    }

    public void reproducirSonido(AudioClip sonido)
    {
        Utilitarios.reproducirSonido(sonido, audiosJugador);
    }

    /// <summary>
    /// While hit or dead, further damage is ignored until the state changes.
    /// </summary>
    public bool invulnerable { get { return estadoActual == EstadosLuchador.RECIBIR_GOLPE || estadoActual == EstadosLuchador.RECIBIR_GOLPE_DEFENSA || estadoActual == EstadosLuchador.MORIR; } }
    public bool defensa { get { return estadoActual == EstadosLuchador.DEFENSA || estadoActual == EstadosLuchador.RECIBIR_GOLPE_DEFENSA; } }
    public bool atacando { get { return estadoActual == EstadosLuchador.ATACAR; } }
    /// <summary>
    /// Stays within 0 to 1 while vida is within 0 to vidaMaxima; for example, vida 40 gives 0.4.
    /// </summary>
    public float porcentajeVida { get { return vida / vidaMaxima; } }
    public Rigidbody cuerpo { get { return miCuerpo; } }
}
