using System.Linq;
using UnityEngine;
using Xunit;

// El estado del motor es estático: las pruebas no corren en paralelo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LuchaTests
{
    static void Jugar(string linea, int fotogramas = 1)
    {
        for (int i = 0; i < fotogramas; i++) Motor.Fotograma(linea);
    }

    [Fact]
    public void PlayAbreLaLuchaTrasElBanner()
    {
        Motor.Iniciar();
        Jugar("Play");
        Escena escena = Motor.escena;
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
}
