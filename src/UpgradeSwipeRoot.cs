using UnityEngine;

public class UpgradeSwipeRoot : MonoBehaviour {

	// Use this for initialization
	void Start  () 
	{
		UpgradeBit[] upgrades = transform.GetComponentsInChildren<UpgradeBit>();
		float startPos = -8.5f;
		float width = 4.255f;
		foreach(UpgradeBit b in upgrades)
		{
			Vector3 pos = b.transform.localPosition;
			pos.x = startPos;
			startPos += width;
			b.transform.localPosition = pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
