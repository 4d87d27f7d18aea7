/// <summary>
/// Fighter states, set by animator behaviours and read by Luchador.
/// </summary>
public enum EstadosLuchador
{
    IDLE,
    CAMINAR,
    CAMINAR_ATRAS,
    SALTAR,
    AGACHARSE,
    HADOKEN,
    ATACAR,
    RECIBIR_GOLPE,
    RECIBIR_GOLPE_DEFENSA,
    DEFENSA,
    CELEBRAR,
    MORIR,
    NONE
}
