// El controlador del animador de un luchador, un recurso del motor: un comportamiento para cada
// estado, y las transiciones por sus disparadores y booleanos.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static EstadosLuchador;

public class Controlador
{
    static readonly (string, EstadosLuchador)[] disparadores = { ("Puñetazo", ATACAR), ("Patada", ATACAR), ("Hadoken", HADOKEN), ("Saltar", SALTAR) };
    static readonly (string, EstadosLuchador)[] booleanos = { ("Defensa", DEFENSA), ("Agacharse", AGACHARSE), ("Caminar alante", CAMINAR), ("Caminar atrás", CAMINAR_ATRAS) };

    public readonly ColisionPuño puño;
    readonly Animator animator;
    readonly Dictionary<EstadosLuchador, ComportamientoBaseLuchador> comportamientos = new Dictionary<EstadosLuchador, ComportamientoBaseLuchador>();
    EstadosLuchador? estado;
    // Cuándo empezó el estado disparado en curso; NaN si el estado viene de los booleanos.
    float inicioDisparado = float.NaN;

    public Controlador(Animator animator, ColisionPuño puño, GameObject proyectil)
    {
        this.animator = animator;
        this.puño = puño;
        foreach (EstadosLuchador e in Enum.GetValues<EstadosLuchador>())
        {
            ComportamientoBaseLuchador comportamiento = e == HADOKEN ? new Comportamiento_Hadoken { hadokin = proyectil } : new ComportamientoBaseLuchador();
            comportamiento.estadosComportamiento = e;
            comportamiento.soundEffect = e is ATACAR or HADOKEN or SALTAR or RECIBIR_GOLPE or RECIBIR_GOLPE_DEFENSA or MORIR ? Escena.Clip(e.ToString().ToLower()) : null;
            comportamiento.FuerzaVertical = e == SALTAR ? 300 : 0;
            comportamiento.FuerzaHorizontal = e == CAMINAR ? 10 : e == CAMINAR_ATRAS ? -10 : 0;
            comportamientos[e] = comportamiento;
        }
    }

    /// <summary>Un paso del animador; devuelve el estado en el que entra, si entra en uno.</summary>
    public EstadosLuchador? Paso()
    {
        bool ocupado = estado == MORIR || Time.time - inicioDisparado < 0.5f;
        EstadosLuchador? nuevo = estado == MORIR ? null
            : Tomar("Muerte") ? MORIR
            : Tomar("Recibir golpe") ? (animator.GetBool("Defensa") ? RECIBIR_GOLPE_DEFENSA : RECIBIR_GOLPE)
            : ocupado ? null
            // Toma solo el primer disparador que esté puesto.
            : disparadores.Where(d => Tomar(d.Item1)).Select(d => (EstadosLuchador?)d.Item2).FirstOrDefault();
        if (nuevo != null)
        {
            inicioDisparado = Time.time;
        }
        else if (!ocupado)
        {
            EstadosLuchador segunBooleanos = booleanos.Where(b => animator.GetBool(b.Item1)).Select(b => b.Item2).DefaultIfEmpty(IDLE).First();
            if (segunBooleanos != estado || !float.IsNaN(inicioDisparado))
            {
                nuevo = segunBooleanos;
                inicioDisparado = float.NaN;
            }
        }

        if (nuevo != null)
        {
            estado = nuevo;
            comportamientos[nuevo.Value].OnStateEnter(animator, default, 0);
        }
        comportamientos[estado.Value].OnStateUpdate(animator, default, 0);
        return nuevo;
    }

    bool Tomar(string disparador)
    {
        bool puesto = animator.GetBool(disparador);
        animator.ResetTrigger(disparador);
        return puesto;
    }
}
