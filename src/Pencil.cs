/*
 * Drives the pencil's wear and rotation and a sharpening mini-game through the static pencilState.
 * State 0 is in use, 1 moves the pencil away for replacement, 2 aims at the sharpener and 3
 * plunges toward it. While the pencil is in use, holding a mouse button rotates it, shortens it,
 * spawns shavings, plays a sound or the drill effect depending on HandControl.tool, and adds
 * points. HandControl sets state 1 when the length runs out. State 1 resets the length and hands
 * over to aiming, and a hit in state 3 returns to 0 with a drill charge reward that shrinks with
 * each attempt.
 */
using UnityEngine;

public class Pencil : MonoBehaviour {
	public Transform uc;
	public Transform body;
	public Transform bodyEnd;
	public Transform eraser;
	public float mouse;
	public Transform copPoint;
	public Transform copPoint2;
	public Transform cop;
	public float lastCreated;
	public Transform particleSys;
	public Transform rightHand;
	/// <summary>
	/// HandControl reads this to gate tool switching and pencil replacement.
	/// </summary>
	public static int pencilState = 0;
	public Transform pencilChangePoint;
	public Transform pencilUsePoint;
	public Transform pencilToSharpenerPoint;
	public Transform pointer;
	/// <summary>
	/// Counts sharpening attempts. It is reset to 0 while the pencil is in use and raised on each
	/// miss and on the hit.
	/// </summary>
	public int rightPoint;
	public Transform earnDrillCharge;
	public AudioSource[] soundEffects;
	public AudioSource drillEffect;

	/// <summary>
	/// Step counter; RandomValue uses it to redraw the sharpener offset every 40 steps.
	/// </summary>
	public static int counter;
	public float lastValueX;
	public float lastValueY;
	/// <summary>
	/// Remaining length, 1 for a new pencil. It scales the body on x, and HandControl treats 0 or
	/// less as spent.
	/// </summary>
	public float length = 1f;
	public float currentSpeed = 10f;
	private float copCreating = 2;
	private float lengthSpeed = 0.0002f;
	
	void FixedUpdate () 
	{
		// At the hand's 120, length drops 0.0003 per step and a shaving spawns once lastCreated
		// passes about 1.33, which is about every 45 steps at 0.03 per step. At the drill's 2000,
		// length drops 0.005 per step against a threshold of 0.08, so a shaving spawns on almost
		// every step.
		lengthSpeed = currentSpeed / 400000;
		copCreating = 160 / currentSpeed;
		body.transform.localScale = new Vector3(length , 1,1);
		eraser.transform.position = bodyEnd.transform.position;
		particleSys.GetComponent<ParticleSystem>().emissionRate = currentSpeed / 0.8f;
		transform.Rotate (mouse * Time.deltaTime, 0, 0);
		
		
		if ( pencilState == 1)
		{
			drillEffect.volume = 0;
			transform.position = Vector3.Slerp (transform.position, pencilChangePoint.transform.position, 0.1f);
			// Coordinates are truncated toward zero before comparing, so the move ends once each
			// one truncates to the same integer as the change point's.
			if (new Vector3((int)transform.position.x, (int)transform.position.y, (int)transform.position.z) == new Vector3((int)pencilChangePoint.transform.position.x, (int)pencilChangePoint.transform.position.y, (int)pencilChangePoint.transform.position.z) )
			{
				length = 1;
				pencilState = 2;
			}
		}
		
		
		if (pencilState == 0)
		{
			drillEffect.volume = 0;
			pointer.GetComponent<MeshRenderer>().active = false;
			rightPoint = 0;
			transform.position = Vector3.Slerp (transform.position, pencilUsePoint.transform.position, 0.1f);
		}
		if (pencilState == 2)
		{
			drillEffect.volume = 0;
			pointer.GetComponent<MeshRenderer>().active = true;
			float x = 0;
			
			float y = 0;
			
			// Mouse deltas of 0.5 or more in either direction are dropped for that step, limiting
			// how far the player can nudge the pencil at once.
			if (Input.GetAxis("Mouse X") < 0.500f && Input.GetAxis("Mouse X") > -0.500f) 
			{
				x = Input.GetAxis("Mouse X");
			}
			
			if (Input.GetAxis("Mouse Y") < 0.500f && Input.GetAxis("Mouse Y") > -0.500f) 
			{
				y = Input.GetAxis("Mouse Y");
			}
			
			
			// This is the same box as the hit test in state 3: x from -2.4 to -1.2 and y from -2.1
			// to -0.8. The pointer is green inside it and red outside.
			if (transform.position.x >= -2.4f && transform.position.x <= -1.2f && transform.position.y >= -2.1f && transform.position.y <= -0.8f)
			{
				pointer.renderer.material.color = new Color(0.52f, 1.00f, 0, 0.36f);
			}
			else
			{
				pointer.renderer.material.color = new Color(1.00f, 0, 0, 0.36f);
			}
			// The pencil drifts toward a target that jitters by up to 2 units on x and y around a
			// fixed centre, while the mouse delta pushes it away. The target's offset changes only
			// every 40 steps.
			transform.position = Vector3.Slerp (transform.position, pencilToSharpenerPoint.transform.position, 0.1f);
			pencilToSharpenerPoint.transform.position = new Vector3(-1.875733f + RandomValue(-2, 2, 0), -1.539936f + RandomValue(-2, 2, 1), -5);
			transform.position += new Vector3(x, y, 0);
			if (Input.GetMouseButton(0))
			{
				pencilState = 3;
			}
		}
		if (pencilState == 3)
		{
			drillEffect.volume = 0;
			transform.position = Vector3.Slerp (transform.position, new Vector3(transform.position.x, transform.position.y, -1.957945f), 0.3f);
			// A hit is judged on x and y alone, as soon as the pencil is inside the box, and the
			// reward depends on the attempt count. The first try gives +6, the second +4, the
			// third +2 and the fourth 0. After that each try costs 3 per extra attempt, so the
			// sixth costs 6.
			if (transform.position.x >= -2.4f)
			{
				if (transform.position.x <= -1.2f)
				{
					if (transform.position.y >= -2.1f) 
					{
						if (transform.position.y <= -0.8f)
						{
							rightPoint += 1;
							if(rightPoint == 1)
							{
								HandControl.drillCharge += 6;
								Transform addText = (Transform) Instantiate (earnDrillCharge);
								GameObject addText2 = addText.gameObject;
								addText2.GetComponent<TextMesh>().text = "+6 Drill Charge";
								Destroy(addText2, 2);
							}
							else if(rightPoint == 2)
							{
								HandControl.drillCharge += 4;
								Transform addText = (Transform) Instantiate (earnDrillCharge);
								GameObject addText2 = addText.gameObject;
								addText2.GetComponent<TextMesh>().text = "+4 Drill Charge";
								Destroy(addText2, 2);
							}
							else if(rightPoint == 3)
							{
								HandControl.drillCharge += 2;
								Transform addText = (Transform) Instantiate (earnDrillCharge);
								GameObject addText2 = addText.gameObject;
								addText2.GetComponent<TextMesh>().text = "+2 Drill Charge";
								Destroy(addText2, 2);
							}
							else if (rightPoint == 4)
							{
								HandControl.drillCharge += 0;
								print ("+0");
							}
							else
							{
								HandControl.drillCharge -= 3 * (rightPoint-4);
								print ("-" + 3 * (rightPoint-4));
								Transform addText = (Transform) Instantiate (earnDrillCharge);
								GameObject addText2 = addText.gameObject;
								addText2.GetComponent<TextMesh>().color = new Color (0.65f, 0, 0, 1);
								addText2.GetComponent<TextMesh>().text = "-" + 3 * (rightPoint-4) + " Drill Charge" ;
								
							}
							pencilState = 0;
						}
					}
				}
			}
			// Casting to int truncates toward zero, so this fires once z rises past -2 on its way
			// to -1.957945. It counts as a miss: the counter rises, the pencil heads back toward z
			// -5 and aiming resumes.
			if ((int)transform.position.z == -1)
			{
				rightPoint +=1;
				transform.position = Vector3.Slerp (transform.position, new Vector3(transform.position.x, transform.position.y, -5), 0.3f);
				pencilState = 2;
			}
		}
		
		// Wear and drawing happen only while the pencil is in use and has length left. The left
		// button rotates one way and spawns shavings at copPoint; the right button rotates the
		// other way and spawns them at copPoint2.
		if (length > 0 && pencilState == 0)
		{
			if (Input.GetMouseButton(0))
			{	
				if (HandControl.tool == 0)
				{
				drillEffect.volume = 0;
					// A new random scratch sound starts only when none of the first three is
					// playing, so soundEffects needs at least three entries.
					if (soundEffects[0].isPlaying == false && soundEffects[1].isPlaying == false && soundEffects[2].isPlaying == false)
					{
						soundEffects[Random.Range (0, soundEffects.Length)].Play();
					}
				}
				else if (HandControl.tool == 1)
				{
				drillEffect.volume = 1;
				}
				mouse = currentSpeed;
				length -= lengthSpeed;
				if (lastCreated > copCreating)
				{
					Instantiate(cop, position(copPoint), copPoint.transform.rotation);
					lastCreated = 0;
				}
				lastCreated += currentSpeed / 4000;
				particleSys.GetComponent<ParticleSystem>().enableEmission = true;
				// Points grow by currentSpeed/2400 per step, which is 0.05 by hand and about 0.83
				// with the drill.
				PointControl.pointCounter += 0.1f * currentSpeed / 240;
			}
			else if (Input.GetMouseButton(1))
			{
				if (HandControl.tool == 0)
				{
				drillEffect.volume = 0;
					if (soundEffects[0].isPlaying == false && soundEffects[1].isPlaying == false && soundEffects[2].isPlaying == false)
					{
						soundEffects[Random.Range (0, soundEffects.Length)].Play();
					}
				}
				else if (HandControl.tool == 1)
				{
				drillEffect.volume = 1;
				}
				mouse = -currentSpeed;
				length -= lengthSpeed;
				if (lastCreated > copCreating)
				{
					Instantiate(cop, position(copPoint2), copPoint2.transform.rotation);
					lastCreated = 0;
				}
				lastCreated += currentSpeed / 4000;
				particleSys.GetComponent<ParticleSystem>().enableEmission = true;
				PointControl.pointCounter += 0.1f * currentSpeed / 240;
			}
			else
			{
				drillEffect.volume = 0;
			mouse = 0;
			particleSys.GetComponent<ParticleSystem>().enableEmission = false;
			}
		}
		else
		{
			particleSys.GetComponent<ParticleSystem>().enableEmission = false;
			mouse = 0;
		}
		counter += 1;
	}
	
	/// <summary>
	/// Scatters a shaving up to 0.5 units on x and y and up to 2 on z from the given point.
	/// </summary>
	Vector3 position(Transform point)
	{
		return new Vector3 (point.transform.position.x + Random.Range(0,0.5f), point.transform.position.y + Random.Range(0,0.5f), point.transform.position.z + Random.Range(0, 2f));
	}
	
	/// <summary>
	/// Draws a new value for the requested axis only on steps where counter is a multiple of 40,
	/// and otherwise returns the last value. Axis 0 means x; any other value means y.
	/// </summary>
	float RandomValue(float from, float to, float axis)
	{
		if (counter % 40 == 0)
		{
			if (axis == 0)
				lastValueX = Random.Range (from, to);
			else
				lastValueY = Random.Range (from, to);
		}
		
		if (axis == 0)
		{
			return lastValueX;
		}
		else
		{
			return lastValueY;
		}
	}
}
