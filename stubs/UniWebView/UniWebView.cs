// Stand-in for the web-view plug-in: a component that loads and shows no page.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public void Show() { }
}
