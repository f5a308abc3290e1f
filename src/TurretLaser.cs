/*
 * Stretches a child laser sprite out to length Height along the turret's aim. During play it casts
 * a ray along Launcher.AimDir against the Meteor layer. A hit shortens the beam to the hit
 * distance and calls LaserHit on any UFO it touches. The beam's hum fades in while the beam is
 * longer than 3 and fades out otherwise. Because it runs in edit mode, the editor resizes the beam
 * straight from Height without raycasting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TurretLaser : MonoBehaviour {
	
	tk2dSprite Me;
	float BaseHeight;
	
	public float Height;
	
	public bool IsOn = true;
	
	float OldHeight = -1;
	Quaternion oldRotation;
	
	// Use this for initialization
	void Start () 
	{
		Me = transform.FindChild("Laser").GetComponent<tk2dSprite>();
		// Unscaled beam length from the collider, used to turn a desired length into a y scale.
		BaseHeight = (Me.collider as BoxCollider).size.y;
		oldRotation = Quaternion.identity;
		audio.volume = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float TmpHeight = Height;
		
		// The raycast runs only during play and while the beam has length; in the editor Height is
		// used as it is.
		if (Application.isPlaying && Height > 0)
		{
			RaycastHit hitStuff;
			float MaxHeight = Height;
			Vector3 direction = Launcher.AimDir;
			direction.Normalize();
			Vector3 position = transform.position;
			position.z = 0;
			if (Physics.Raycast(new Ray(position, direction),
			                    out hitStuff, MaxHeight, 1 << LayerMask.NameToLayer("Meteor")))
			{
				
				MaxHeight = hitStuff.distance;
				// Extends the beam slightly past the hit point.
				MaxHeight += 0.002f;
				UFO ufo;
				if ((ufo = hitStuff.collider.GetComponent<UFO>()) != null)
				{
					// Called on every frame the beam touches a UFO, so damage builds up with how
					// long the beam stays on it.
					ufo.LaserHit();
				}
			}	
			
			TmpHeight = MaxHeight;
		}
		
		if (TmpHeight > 3)
		{
			audio.volume = Interpolation.LinearMoveTowards(audio.volume, 1, 3);
		}
		else
		{
			audio.volume = Interpolation.LinearMoveTowards(audio.volume,0,3);
		}
		
		// Rescales only when the length or the turret's rotation has changed, to skip repeated
		// transform work.
		if (TmpHeight != OldHeight || oldRotation != transform.localRotation)
		{		
			Vector3 NewScale = Me.transform.localScale;
			// With BaseHeight 2 and length 10, y scale is 5; the sprite then moves up half the
			// length along its own axis so its base stays at the turret.
			NewScale.y = TmpHeight/BaseHeight;
			Me.transform.localScale = NewScale;
			Me.transform.localPosition = Vector3.zero;
			Me.transform.Translate(new Vector3(0,TmpHeight,0) / 2);
			oldRotation = transform.localRotation;
			OldHeight = TmpHeight;
		}
	}
}
