using UnityEngine;

public class Comportamiento_Hadoken : ComportamientoBaseLuchador
{
    public GameObject hadokin;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        // The projectile starts at the thrower's x but at a fixed height of 1 and depth of -4,
        // turned toward the opponent.
        float x = luchador.transform.position.x;
        GameObject objetoEntidad = Instantiate(hadokin, new Vector3(x, 1.0f, -4), Quaternion.Euler(0, x < luchador.oponente.transform.position.x ? 0 : 180, 0));
        Hadoken entidadHadoken = objetoEntidad.GetComponent<Hadoken>();
        // Setting the thrower lets Hadoken skip hits on the fighter who launched it.
        entidadHadoken.lanzador = luchador;
    }
}
