/*
 * Plays the game through Motor.Fotograma, one line of held keys and button names per frame, and
 * checks fighters, HUD, camera, banner, pause and sound in the stubbed engine. Each test begins at
 * Motor.Iniciar, either directly or through Pelear, which goes from the menu through the start
 * banner to an active fight. At normal speed a frame moves the clock on by 0.1 s, so the frame
 * counts below stand for tenths of a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EstadosLuchador;

// El estado del motor es estático: las pruebas no corren en paralelo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LuchaTests
{
    /// <summary>
    /// Repeating a line keeps its keys held, so GetKeyDown sees them only on the first of those
    /// frames.
    /// </summary>
    static void Jugar(string linea, int fotogramas = 1)
    {
        for (int i = 0; i < fotogramas; i++) Motor.Fotograma(linea);
    }

    /// <summary>Del menú a la lucha ya empezada, con los luchadores activos.</summary>
    static Escena Pelear()
    {
        Motor.Iniciar();
        Jugar("Play");
        // Twelve frames let the one-second start banner finish and the fighters become active; the
        // first test finds them still off after Play and nine frames.
        Jugar("", 12);
        return Motor.escena;
    }

    [Fact]
    public void PlayAbreLaLuchaTrasElBanner()
    {
        Motor.Iniciar();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Jugar("Play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain(Motor.Objetos(), o => o.GetComponent<Boton>() != null);
        Escena escena = Motor.escena;
        // Motor builds the scene in the same frame as Play, before Escena.Paso runs, so the start
        // banner is already on show.
        Assert.Equal("Mostrar_Inicio_Ronda", escena.banner);
        Assert.True(escena.bannerAnimando);
        Jugar("", 9);
        Assert.False(escena.jugador1.enable || escena.jugador2.enable);
        Jugar("", 3);
        Assert.False(escena.bannerAnimando);
        Assert.True(escena.jugador1.enable && escena.jugador2.enable);
        AudioSource musica = escena.lucha.musicaJugador;
        Assert.True(musica.isPlaying);
        Assert.Equal("música", musica.clip.name);
    }

    [Fact]
    public void TeclasDelJugador1PonenSusParametrosYEstados()
    {
        Luchador jugador1 = Pelear().jugador1;
        Animator animador = jugador1.GetComponent<Animator>();
        // D and S set both booleans, and Controlador takes the first one set in the order Defensa,
        // Agacharse, Caminar alante, Caminar atrás, so AGACHARSE wins.
        Jugar("D S");
        Assert.True(animador.GetBool("Caminar alante") && animador.GetBool("Agacharse"));
        Assert.Equal(AGACHARSE, jugador1.estadoActual);
        Jugar("A");
        Assert.False(animador.GetBool("Caminar alante"));
        Assert.Equal(CAMINAR_ATRAS, jugador1.estadoActual);
        Jugar("E");
        Assert.Equal(DEFENSA, jugador1.estadoActual);
        // Each trigger holds its state for 0.5 s; by the sixth empty frame, 0.6 s on, the lock is
        // over, and with no key held the booleans give IDLE.
        foreach (var (tecla, estado) in new[] { ("W", SALTAR), ("P", ATACAR), ("K", ATACAR), ("H", HADOKEN) })
        {
            Jugar(tecla);
            Assert.Equal(estado, jugador1.estadoActual);
            Jugar("", 6);
            Assert.Equal(IDLE, jugador1.estadoActual);
        }
    }

    [Fact]
    public void IAVeLaDistanciaElAtaqueYUnAleatorioPorSegundo()
    {
        Animator animador = Pelear().jugador2.GetComponent<Animator>();
        Jugar("");
        Assert.Equal(2, animador.GetFloat("Distancia_oponente"));
        Assert.False(animador.GetBool("Ataque_oponente"));
        Jugar("P");
        Jugar("");
        Assert.True(animador.GetBool("Ataque_oponente"));
        // Forty frames are four seconds, so the value changes three or four times, depending on
        // where the seconds fall.
        float[] valores = Enumerable.Range(0, 40).Select(_ => { Jugar(""); return animador.GetFloat("Aleatorio"); }).ToArray();
        Assert.InRange(valores.Zip(valores.Skip(1)).Count(par => par.First != par.Second), 3, 4);
    }

    [Fact]
    public void EstadoAlEntrarSuenaYEmpujaArribaYMientrasDuraAlante()
    {
        Luchador jugador1 = Pelear().jugador1;
        Jugar("W");
        // Entering SALTAR pushes 300 upward, and the stub body turns force into velocity at 0.02
        // per unit, so 300 × 0.02 = 6.
        Assert.Equal(6, jugador1.cuerpo.velocity.y, 3);
        Jugar("", 6);
        Jugar("D", 3);
        // Each of three CAMINAR frames adds 10 × 0.02 = 0.2, giving 0.6.
        Assert.Equal(0.6f, jugador1.cuerpo.velocity.z, 3);
    }

    [Fact]
    public void HadokenVuelaDañaUnaVezAlOtroYSeVa()
    {
        Escena escena = Pelear();
        Jugar("H");
        Hadoken hadoken = escena.Proyectiles().Single();
        Assert.Equal(new Vector3(-1, 1, -4), hadoken.transform.position);
        // Starting at x -1, the projectile reaches player 2 at x 1 within five frames, deals 20
        // and is removed, and player 1 is untouched.
        Jugar("", 5);
        Assert.Empty(escena.Proyectiles());
        Assert.Equal(80, escena.jugador2.vida);
        Assert.Equal(100, escena.jugador1.vida);
        Jugar("", 10);
        Assert.Equal(80, escena.jugador2.vida);
        escena.jugador2.GetComponent<Animator>().SetTrigger("Hadoken");
        Jugar("", 12);
        Assert.Equal(80, escena.jugador1.vida);

        // With player 2 far away, the projectile hits nothing; it is still flying after 26 frames
        // and is gone 10 frames later.
        escena.jugador2.transform.position = new Vector3(50, 0, 0);
        Jugar("H");
        Jugar("", 25);
        Assert.Single(escena.Proyectiles());
        Jugar("", 10);
        Assert.Empty(escena.Proyectiles());
    }

    [Fact]
    public void PuñoDañaAlOtroSoloMientrasSuDueñoAtaca()
    {
        Escena escena = Pelear();
        GameObject puño = Motor.Objetos().First(o => o.GetComponent<ColisionPuño>()?.propietario == escena.jugador1);
        puño.SendMessage("OnTriggerEnter", escena.jugador2.GetComponent<Collider>());
        Assert.Equal(100, escena.jugador2.vida);
        Jugar("P");
        // While its owner attacks, the fist spares the owner and takes its 10 from the other
        // fighter.
        puño.SendMessage("OnTriggerEnter", escena.jugador1.GetComponent<Collider>());
        Assert.Equal(100, escena.jugador1.vida);
        Assert.Equal(90, escena.jugador2.vida);
        Jugar("");
        Assert.Equal(RECIBIR_GOLPE, escena.jugador2.estadoActual);
        Jugar("", 6);
        // After the 0.5 s lock, a kick at distance 2, inside Escena's reach of 2.5, lands through
        // Escena.Paso and takes another 10.
        Jugar("K");
        Assert.Equal(80, escena.jugador2.vida);
    }

    [Fact]
    public void DañoSinEfectoAlSerGolpeadoOMorirReducidoEnDefensaYHastaCero()
    {
        Escena escena = Pelear();
        Luchador jugador1 = escena.jugador1, jugador2 = escena.jugador2;
        Jugar("E");
        // In defence, 10 damage costs only 2, a fifth.
        jugador1.dañar(10);
        Assert.Equal(98, jugador1.vida);
        // E is still held, so Defensa stays set and the hit is taken as RECIBIR_GOLPE_DEFENSA,
        // during which damage does nothing.
        Jugar("E");
        Assert.Equal(RECIBIR_GOLPE_DEFENSA, jugador1.estadoActual);
        jugador1.dañar(10);
        Assert.Equal(98, jugador1.vida);
        Jugar("", 6);
        jugador1.dañar(500);
        Assert.Equal(0, jugador1.vida);
        Jugar("");
        Assert.Equal(MORIR, jugador1.estadoActual);

        jugador2.vida = 0;
        Jugar("");
        jugador2.vida = 50;
        jugador2.dañar(10);
        Assert.Equal(50, jugador2.vida);
    }

    [Fact]
    public void RelojCuentaCadaSegundoHastaCeroYMataAlDeMenosVida()
    {
        Escena escena = Pelear();
        escena.jugador2.vida = 60;
        int fotogramas = 0;
        // The range allows 10 to 11 frames for each of 98 seconds.
        for (; escena.lucha.tiempoRonda > 0; fotogramas++) Jugar("");
        Assert.InRange(fotogramas, 98 * 10, 98 * 11);
        Jugar("");
        // When the clock reaches zero, the fighter with less life, 60 against 100, dies.
        Assert.Equal(MORIR, escena.jugador2.estadoActual);
        Assert.Equal(100, escena.jugador1.vida);
    }

    [Theory]
    [InlineData(100)]
    [InlineData(50)]
    public void AlAcabarElTiempoMuereElJugador1SiNoTieneMasVida(float vida1)
    {
        Escena escena = Pelear();
        escena.jugador1.vida = vida1;
        escena.jugador2.vida = 100;
        escena.lucha.tiempoRonda = 1;
        Jugar("", 12);
        Assert.Equal(0, escena.jugador1.vida);
        Assert.Equal(100, escena.jugador2.vida);
    }

    [Theory]
    [InlineData(1, "Mostrar_Derrota")]
    [InlineData(2, "Mostrar_Victoria")]
    public void FinDeLuchaMuestraElBannerDelResultado(int caido, string banner)
    {
        Escena escena = Pelear();
        Luchador luchador = caido == 1 ? escena.jugador1 : escena.jugador2;
        // If player 1 falls, the defeat banner shows; if player 2 falls, the victory banner shows.
        luchador.dañar(100);
        Jugar("", 2);
        Assert.Equal(MORIR, luchador.estadoActual);
        Assert.Equal(banner, escena.banner);
    }

    [Fact]
    public void HUDMuestraNombresRelojYBarrasQueBajanHastaLaVida()
    {
        Escena escena = Pelear();
        ControlHUD hud = escena.hud;
        Assert.Equal(("Luchador 1", "Luchador 2"), (hud.jugador1Tag.text, hud.jugador2Tag.text));
        Assert.Equal(escena.lucha.tiempoRonda.ToString(), hud.contador.text);
        escena.jugador2.dañar(10);
        Jugar("", 5);
        // The right bar falls towards 0.9 gradually: it is halfway, at 0.95, after five frames,
        // and within about 0.01 of 0.9 ten frames later.
        Assert.Equal(0.95f, hud.barraDer.size, 3);
        Jugar("", 10);
        Assert.InRange(hud.barraDer.size, 0.885f, 0.905f);
        Assert.Equal(1, hud.barraIzq.size);
    }

    [Fact]
    public void CamaraCentradaAtrasElDobleDeLaSeparacionSinBajarDelMinimo()
    {
        Escena escena = Pelear();
        // With the fighters 2 apart, twice the separation is 4, which is below the minimum of 5,
        // so the camera sits at z -5 over their midpoint at x 0.
        Assert.Equal(new Vector3(0, 1, -5), escena.camara.transform.position);
        escena.jugador2.transform.position = new Vector3(5, 0, 0);
        Jugar("");
        // With the fighters at -1 and 5, the midpoint is 2 and the separation 6, so z is -12.
        Assert.Equal(new Vector3(2, 1, -12), escena.camara.transform.position);
    }

    [Fact]
    public void PausaParaRelojYProyectilesYSusBotones()
    {
        Escena escena = Pelear();
        Canvas menu = escena.pausa.GetComponent<Canvas>();
        Jugar("H");
        Jugar("", 2);
        // Motor and Escena.Paso both scale their step by Time.timeScale, so while paused the clock
        // and the projectile stay still for the next 40 frames.
        Jugar("Escape");
        Assert.True(menu.enabled);
        int reloj = escena.lucha.tiempoRonda;
        float x = escena.Proyectiles().Single().transform.position.x;
        Jugar("", 40);
        Assert.Equal(reloj, escena.lucha.tiempoRonda);
        Assert.Equal(x, escena.Proyectiles().Single().transform.position.x);
        Jugar("Escape");
        Assert.False(menu.enabled);
        Jugar("", 15);
        Assert.True(escena.lucha.tiempoRonda < reloj);
        Assert.Empty(escena.Proyectiles());
        Jugar("menuOpciones");
        Assert.True(escena.opciones.enabled);
        Jugar("volverMenu");
        Assert.False(escena.opciones.enabled);
        Jugar("Salir");
        Assert.True(Motor.terminado);
    }

    [Fact]
    public void SonidoSustituyeAlQueSuenaDesdeElPrincipioSinRepetir()
    {
        AudioSource fuente = Pelear().jugador1.GetComponent<AudioSource>();
        Jugar("W");
        fuente.loop = true;
        fuente.time = 5;
        Jugar("", 6);
        // The attack sound replaces the jump sound and restarts at 0, with looping off even though
        // the test had turned it on.
        Jugar("P");
        Assert.Equal("atacar", fuente.clip.name);
        Assert.True(fuente.isPlaying);
        Assert.False(fuente.loop);
        Assert.Equal(0, fuente.time);
    }

    [Fact]
    public void TrasElBotonDeVolverUnEscapePausaOtraVez()
    {
        Escena escena = Pelear();
        Jugar("Escape");
        // The PauseGame button resumes the game, and the next Escape must pause it again, holding
        // the clock still for 15 frames.
        Jugar("PauseGame");
        Jugar("Escape");
        Assert.True(escena.pausa.GetComponent<Canvas>().enabled);
        int reloj = escena.lucha.tiempoRonda;
        Jugar("", 15);
        Assert.Equal(reloj, escena.lucha.tiempoRonda);
    }

    [Fact]
    public void AMientrasElOponenteAtacaDefiendeYElGolpeQuitaUnVeintePorCiento()
    {
        Escena escena = Pelear();
        // Player 2 at x 2 is 3 away from player 1, beyond the 2.5 reach, so the punch does not
        // land.
        escena.jugador2.transform.position = new Vector3(2, 0, 0);
        escena.jugador2.GetComponent<Animator>().SetTrigger("Puñetazo");
        // Holding A to walk back while the opponent attacks sets Defensa, so 10 damage costs only
        // 2.
        Jugar("A", 2);
        Assert.Equal(ATACAR, escena.jugador2.estadoActual);
        Assert.True(escena.jugador1.GetComponent<Animator>().GetBool("Defensa"));
        escena.jugador1.dañar(10);
        Assert.Equal(98, escena.jugador1.vida);
    }
}
