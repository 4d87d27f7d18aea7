/*
 * Animator state behaviour that, on entering a state, writes its EstadosLuchador into the fighter,
 * plays an optional sound and applies a one-off vertical force. While the state runs, it pushes
 * the body along its local z every frame. Luchador derives attacking, blocking and invulnerability
 * from that estadoActual.
 */
using UnityEngine;

public class ComportamientoBaseLuchador : StateMachineBehaviour
{
    public EstadosLuchador estadosComportamiento;
    public AudioClip soundEffect;
    public float FuerzaHorizontal;
    public float FuerzaVertical;

    protected Luchador luchador;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (luchador == null)
        {
            luchador = animator.gameObject.GetComponent<Luchador>();
        }

        //Ajustar el estado actual
        luchador.estadoActual = estadosComportamiento;
        //Si se ha ajustado un efecto hacer sonido
        if (soundEffect != null)
        {
            luchador.reproducirSonido(soundEffect);
        }

        //Ajustar fuerza
        luchador.cuerpo.AddRelativeForce(new Vector3(0, FuerzaVertical, 0));
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The push is applied once per frame, so its total effect grows with frame count and how
        // long the state lasts.
        luchador.cuerpo.AddRelativeForce(new Vector3(0, 0, FuerzaHorizontal));
    }
}
