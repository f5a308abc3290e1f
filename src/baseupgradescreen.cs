/*
 * Drives an upgrade menu. Start wires the quit button under Title and each entry in
 * UpgradeButtons. A button press spawns a details window under this screen, fills it from the
 * button, marks the button Selected and remembers it. When that window starts swiping out, the
 * button is deselected. Quit swipes PreviousSwipe back in and swipes Title out, and this object is
 * destroyed when Title's out-transition completes.
 */
using UnityEngine;

public class baseupgradescreen : MonoBehaviour {
	
	public GameObject UpgradeWindowDetails;
	public static Swipe PreviousSwipe = null;
	public GameObject[] UpgradeButtons;
	GameObject ActiveButton;
	// Use this for initialization
	void Start () 
	{
		transform.FindChild("Title").FindChild("quit").GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnQuit);
		foreach(GameObject button in UpgradeButtons)
			button.GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnUpgradeButtonPress);
	}
	void FinishedSwipeOut(Swipe s)
	{
		Destroy(gameObject);
	}
	void OnQuit(GameObject sender)
	{
		if(PreviousSwipe != null) PreviousSwipe.SwipesState = Swipe.SwipeState.INCOMING;
		// The quit button is disabled so a second press can't start the exit again.
		sender.GetComponent<UIButton>().enabled = false;
		// Assigning with "=" replaces any earlier out-transition handlers, so only
		// FinishedSwipeOut runs.
		transform.FindChild("Title").GetComponent<Swipe>().OnOutTransition = new Swipe.TransitionedOut(FinishedSwipeOut);
		transform.FindChild("Title").GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
	}
	void OnTransitionedOut(Swipe s)
	{
		// ActiveButton is the last button pressed, so this deselects only that one.
		ActiveButton.GetComponent<UpgradeButton>().Selected = false;
	}
	void OnUpgradeButtonPress(GameObject sender)
	{
		var objectInst = Instantiate(UpgradeWindowDetails, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		objectInst.transform.parent = transform;
		objectInst.transform.localPosition =new Vector3(0f, -0.8f, -30f);
		objectInst.GetComponent<UpgradeWindowDetails>().Description = sender.GetComponent<UpgradeButton>().Description;
		objectInst.GetComponent<UpgradeWindowDetails>().Title = sender.name;
		objectInst.GetComponent<UpgradeWindowDetails>().UpgradeType = sender.GetComponent<UpgradeButton>().UpgradeType;
		UpgradeBit.UpgradeType uType = sender.GetComponent<UpgradeButton>().UpgradeType;
		objectInst.GetComponent<Swipe>().OnStartOutTransition += new Swipe.Transition(OnTransitionedOut);
		// The set gets as many segments as the iteration table lists for the type's save name,
		// e.g. 4 for meteorsize, and is then given the saved level.
		objectInst.transform.FindChild("UpgradeSets").GetComponent<UpgradeSets>().BuildSet(UpgradeStats.m_IterationsForEach[UpgradeBit.UpgradeToSave(uType)]);
		objectInst.transform.FindChild("UpgradeSets").GetComponent<UpgradeSets>().SetShaded(UpgradeStats.ShadedBits(uType));
		sender.GetComponent<UpgradeButton>().Selected = true;
		ActiveButton = sender;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
