// La escena 1, la lucha, montada como en el editor; y lo que el motor hace en ella cada fotograma:
// el animador, el vuelo de los proyectiles, las colisiones y la animación del banner.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Escena
{
    /// <summary>
    /// Triggers on the banner's animator that Paso watches: each one found set is cleared, stored
    /// in banner, timed from now and voiced with a clip named "voz " plus the trigger name.
    /// </summary>
    static readonly string[] banners = { "Mostrar_Inicio_Ronda", "Mostrar_Victoria", "Mostrar_Derrota" };
    static readonly string[] teclasJugador1 = { "Caminar atrás", "Caminar alante", "Agacharse", "Saltar", "Defensa", "Puñetazo", "Patada", "Hadoken" };

    public readonly Luchador jugador1, jugador2;
    public readonly ControlLucha lucha;
    public readonly ControlHUD hud;
    public readonly Pausa pausa;
    public readonly Canvas opciones;
    public readonly GameObject camara, proyectil;
    /// <summary>El último banner mostrado.</summary>
    public string banner;

    readonly ControlBanner controlBanner;
    readonly Animator animadorBanner;
    /// <summary>
    /// Start time of the banner on show, or NaN when there is none; any comparison with NaN is
    /// false, so the one-second check in Paso stays off until a banner starts.
    /// </summary>
    float inicioBanner = float.NaN;
    /// <summary>
    /// Holds one Controlador per fighter, filled by CrearLuchador, and Paso steps each of them
    /// every frame.
    /// </summary>
    readonly Dictionary<Luchador, Controlador> controladores = new Dictionary<Luchador, Controlador>();
    /// <summary>
    /// Pairs of projectile and fighter that have already struck; because HashSet.Add returns false
    /// for a pair it already holds, a projectile cannot hit the same fighter twice, and no pair is
    /// ever removed.
    /// </summary>
    readonly HashSet<(GameObject, GameObject)> contactos = new HashSet<(GameObject, GameObject)>();

    public Escena()
    {
        // El prefab no vive en la escena; sus copias sí.
        proyectil = new GameObject("Hadoken");
        proyectil.AddComponent<Rigidbody>();
        proyectil.AddComponent<Hadoken>().daño = 20;
        Object.Destroy(proyectil);

        // The fighters are made after proyectil because each Controlador is handed it for its
        // HADOKEN behaviour; they start at x -1 and 1, two units apart.
        jugador1 = CrearLuchador("Luchador 1", Luchador.TipoJugador.HUMAN, -1);
        jugador2 = CrearLuchador("Luchador 2", Luchador.TipoJugador.IA, 1);
        jugador1.oponente = jugador2;
        jugador2.oponente = jugador1;

        GameObject objetoBanner = new GameObject("Banner");
        animadorBanner = objetoBanner.AddComponent<Animator>();
        objetoBanner.AddComponent<AudioSource>();
        controlBanner = objetoBanner.AddComponent<ControlBanner>();

        GameObject objetoLucha = new GameObject("Lucha");
        lucha = objetoLucha.AddComponent<ControlLucha>();
        lucha.jugador1 = jugador1;
        lucha.jugador2 = jugador2;
        lucha.banner = controlBanner;
        lucha.musicaJugador = objetoLucha.AddComponent<AudioSource>();
        lucha.musicaFondo = Clip("música");

        GameObject objetoHUD = new GameObject("HUD");
        hud = objetoHUD.AddComponent<ControlHUD>();
        hud.jugador1 = jugador1;
        hud.jugador2 = jugador2;
        hud.lucha = lucha;
        hud.jugador1Tag = objetoHUD.AddComponent<Text>();
        hud.jugador2Tag = objetoHUD.AddComponent<Text>();
        hud.contador = objetoHUD.AddComponent<Text>();
        hud.barraIzq = objetoHUD.AddComponent<Scrollbar>();
        hud.barraDer = objetoHUD.AddComponent<Scrollbar>();

        camara = new GameObject("Cámara");
        camara.transform.position = new Vector3(0, 1, -10);
        ControlCamara controlCamara = camara.AddComponent<ControlCamara>();
        controlCamara.TargetIzquierdo = jugador1.transform;
        controlCamara.TargetDerecho = jugador2.transform;
        controlCamara.distanciaMinima = 5;

        opciones = new GameObject("Opciones").AddComponent<Canvas>();
        opciones.enabled = false;
        GameObject objetoPausa = new GameObject("Pausa");
        objetoPausa.AddComponent<Canvas>();
        pausa = objetoPausa.AddComponent<Pausa>();
        pausa.opciones = opciones;
    }

    /// <summary>
    /// Builds a fighter at x with a body, a collider, an audio source and a Luchador, plus a fist
    /// that deals 10; the fist is a separate root object whose position is not tied to the fighter,
    /// and Paso decides hits by the fighters' distance. The new Controlador is registered under the
    /// fighter's own Animator.
    /// </summary>
    Luchador CrearLuchador(string nombre, Luchador.TipoJugador tipo, float x)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.position = new Vector3(x, 0, 0);
        objeto.AddComponent<Rigidbody>();
        objeto.AddComponent<Collider>();
        objeto.AddComponent<AudioSource>();
        Luchador luchador = objeto.AddComponent<Luchador>();
        luchador.nombreLuchador = nombre;
        luchador.jugador = tipo;
        ColisionPuño puño = new GameObject("Puño " + nombre).AddComponent<ColisionPuño>();
        puño.propietario = luchador;
        puño.daño = 10;
        controladores[luchador] = new Controlador(objeto.AddComponent<Animator>(), puño, proyectil);
        return luchador;
    }

    /// <summary>
    /// Each call makes a new clip that carries only the name, so sounds are told apart by name,
    /// such as "atacar" for ATACAR.
    /// </summary>
    public static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    public bool bannerAnimando => !float.IsNaN(inicioBanner);

    /// <summary>
    /// Returns every root object in the active scene that has a Hadoken; the prefab is not among
    /// them, since the constructor removed it.
    /// </summary>
    public IEnumerable<Hadoken> Proyectiles() => Motor.Objetos().Select(o => o.GetComponent<Hadoken>()).Where(h => h != null);

    /// <summary>El paso del motor tras los Update: animador, física y banner.</summary>
    public void Paso()
    {
        // Controlador.Paso returns only the state just entered, so each attack is checked once, on
        // its first frame; it lands when the fighters are at most 2.5 apart on x (for example 2 at
        // the start), by sending the opponent's collider to the fist.
        foreach (var (luchador, controlador) in controladores)
        {
            Luchador otro = luchador.oponente;
            if (controlador.Paso() == EstadosLuchador.ATACAR && Mathf.Abs(luchador.transform.position.x - otro.transform.position.x) <= 2.5f)
            {
                controlador.puño.gameObject.SendMessage("OnTriggerEnter", otro.GetComponent<Collider>());
            }
        }

        foreach (Hadoken hadoken in Proyectiles())
        {
            GameObject objeto = hadoken.gameObject;
            // A projectile moves by its velocity times the engine step scaled by Time.timeScale,
            // so a timeScale of 0 leaves it still.
            objeto.transform.position += objeto.GetComponent<Rigidbody>().velocity * (Motor.paso * Time.timeScale);
            foreach (Luchador luchador in controladores.Keys)
            {
                // The scene check comes first because a hit can take the projectile out of the
                // scene, after which later fighters are skipped; contactos.Add runs last, so a
                // pair is recorded only when it is within 0.5 on x.
                if (Motor.Objetos().Contains(objeto) && Mathf.Abs(objeto.transform.position.x - luchador.transform.position.x) <= 0.5f
                    && contactos.Add((objeto, luchador.gameObject)))
                {
                    objeto.SendMessage("OnCollisionEnter", new Collision(luchador.gameObject));
                }
            }
        }

        // If several banner triggers are set in one frame, each is voiced, and the last in array
        // order is kept as banner.
        foreach (string mostrar in banners.Where(animadorBanner.GetBool))
        {
            animadorBanner.ResetTrigger(mostrar);
            banner = mostrar;
            inicioBanner = Time.time;
            controlBanner.iniciarVoz(Clip("voz " + mostrar));
        }
        // Ends the banner once a second has passed, about ten frames at timeScale 1, and tells
        // ControlBanner it has finished.
        if (Time.time - inicioBanner >= 1)
        {
            inicioBanner = float.NaN;
            controlBanner.animacionTerminada();
        }
    }

    /// <summary>
    /// Builds one line per frame, joined by " | ": time and HUD clock, each fighter, player 1's set
    /// inputs, what player 2's AI reads, the camera, the banner while on show (otherwise "-"), the
    /// clips playing, pause and options, and projectile positions.
    /// </summary>
    public string Describir()
    {
        Animator animador1 = jugador1.GetComponent<Animator>(), animador2 = jugador2.GetComponent<Animator>();
        return string.Join(" | ",
            $"t={Time.time:0.0} reloj={hud.contador.text}",
            Describir(jugador1, hud.barraIzq) + " [" + string.Join(", ", teclasJugador1.Where(animador1.GetBool)) + "]",
            Describir(jugador2, hud.barraDer) + $" Distancia_oponente={animador2.GetFloat("Distancia_oponente"):0.0}"
                + $" Ataque_oponente={animador2.GetBool("Ataque_oponente")} Aleatorio={animador2.GetFloat("Aleatorio"):0.00}",
            $"cámara {camara.transform.position}",
            "banner: " + (bannerAnimando ? banner : "-"),
            "sonando: " + string.Join(", ", Motor.Objetos().Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying).Select(s => s.clip.name)),
            $"pausa {(pausa.GetComponent<Canvas>().enabled ? "sí" : "no")}, opciones {(opciones.enabled ? "sí" : "no")}",
            "proyectiles: " + string.Join(", ", Proyectiles().Select(h => h.transform.position)));
    }

    static string Describir(Luchador luchador, Scrollbar barra) =>
        $"{luchador.nombreLuchador} {(luchador.enable ? "activo" : "inactivo")} vida={luchador.vida} {luchador.estadoActual} barra={barra.size:0.00}";
}
