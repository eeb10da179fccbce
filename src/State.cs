/// <summary>
/// Screens and outcomes; WIN3, WIN2 and WIN1 mark wins with that many lives left.
/// </summary>
public enum State
{
    MENU,
    GAME,
    WIN3,
    WIN2,
    WIN1,
    LOSE,
    CREDIT,
    CONTROLE,
    FIN
}
