using UnityEngine;

public class StateMachine : MonoBehaviour
{
    public static StateMachine instance;

    public int level = 1;
    public int vie = 3;
    public int monstretue = 0;

    /// <summary>
    /// One screen per State, in the enum's order.
    /// </summary>
    public GameObject[] ecrans;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        SetState(State.MENU);
    }

    /// <summary>
    /// Shows the screen of that state and hides the others; a new game starts with 3 lives.
    /// </summary>
    public void SetState(State state)
    {
        if (state == State.GAME)
        {
            vie = 3;
        }

        for (int i = 0; i < ecrans.Length; i++)
        {
            ecrans[i].SetActive(i == (int)state);
        }
    }

    /// <summary>
    /// The menu's level buttons.
    /// </summary>
    public void SetLevel(int niveau)
    {
        level = niveau;
        SetState(State.GAME);
    }

    /// <summary>
    /// The other screens' buttons, given the State's number.
    /// </summary>
    public void SetEcran(int ecran)
    {
        SetState((State)ecran);
    }
}
