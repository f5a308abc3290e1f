using UnityEngine;

public class Story : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		transform.FindChild("Next").GetComponent<UIButton>().OnExecute += new UIButton.Execute(NextClicked);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void NextClicked(object o)
	{
		Application.LoadLevel("MainMenu");
	}
}
