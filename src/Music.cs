using UnityEngine;

public class Music : MonoBehaviour {

    private static Music instance = null;
    public static Music Instance //this is a singleton. Easier than making a prefab into each
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start () 
    {
    }

    // Update is called once per frame
    void Update () {
	
	}

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

		instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
}
