using UnityEngine;

public class Hadoken : MonoBehaviour
{
    public Luchador lanzador;
    public float fuerzaMovimiento = 200.0f;
    public float daño;

    Rigidbody cuerpo;
    float tiempoCreacion;

    // Start is called before the first frame update
    void Start()
    {
        tiempoCreacion = Time.time;
        cuerpo = GetComponent<Rigidbody>();
        cuerpo.AddRelativeForce(new Vector3(fuerzaMovimiento, 0, 0));
    }

    // Update is called once per frame
    void Update()
    {
        // The projectile destroys itself 3 seconds after creation if it hits no fighter.
        if (Time.time - tiempoCreacion > 3.0f)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        Luchador luchador = col.gameObject.GetComponent<Luchador>();
        //Si se ha producido la colisión contra un objeto de tipo personaje y no es el lanzador (evitar el efecto bola de nieve)
        if (luchador != null && luchador != lanzador)
        {
            luchador.dañar(daño);
            //Destruye este entidad
            Destroy(gameObject);
        }
    }
}
