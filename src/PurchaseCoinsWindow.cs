/*
 * The Quit button starts the swipe's outgoing transition, and the object destroys itself once that
 * transition reports it has finished.
 */
using UnityEngine;

public class PurchaseCoinsWindow : MonoBehaviour
{
    public GameObject DoubleCoins;
    public GameObject Buy1;
    public GameObject Buy2;
    public GameObject Buy3;
    public GameObject Quit;
    void Start()
    {
        Quit.GetComponent<UIButton>().OnExecute += StartQuit;
        this.GetComponent<Swipe>().OnOutTransition += OnQuit;
    }
    void OnQuit(Swipe s)
    {
        Destroy(this.gameObject);
    }
    void StartQuit(GameObject obj)
    {
        GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
    }
    void Update()
    {
    }
}
