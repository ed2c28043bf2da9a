/*
 * Switches the player between the pencil held in the hand (tool 0) and the drill (tool 1). Each
 * physics step it moves the camera, the drill mesh and the hand animator to match the active tool.
 * The static tool and drillCharge fields are shared with Pencil, which reads tool for sound and
 * adds or removes charge during sharpening. Pencil.pencilState gates tool switching and pencil
 * replacement. Drill use drains charge until it reaches zero, while hand use refills it toward
 * 100. When the pencil runs out in hand mode, the pencil counter rises, a score is posted and
 * pencilState is set to 1 to start the replacement.
 */
using UnityEngine;

public class HandControl : MonoBehaviour {
	
	public Transform pencilPivot;
	public Transform matkapPivot;
	public Transform matkapUc;
	public static int tool = 0;
	public Transform hand;
	public Transform drillMesh;
	public Transform pencil;
	public Transform handMadeCamPos;
	public Transform drillCamPos;
	public Transform drillChargePos;
	public Transform drillUsePos;
	public int handSpeed = 120;
	public int drillSpeed = 2000;
	public static float drillCharge;
	public float drillChargeSpeed = 0.02f;
	public float drillWorkSpeed = 0.2f;
	public Transform drilChargeGUI;
	
	void Update () 
	{
		// Jump always leaves drill mode, but entering it needs more than 4 charge and a pencil in
		// use (pencilState 0).
		if (Input.GetButtonDown("Jump"))
		{
			if (tool == 1)
			{
				tool = 0;
			}
			else if (tool == 0 && drillCharge > 4)
			{
				if (Pencil.pencilState == 0)
				{
					tool = 1;
				}
			}
		}
	}
	
	public bool isAdded = false;
	
	void FixedUpdate () 
	{
		// The bar's z scale is charge divided by 8.33, so a full charge of 100 gives a scale of
		// about 12.
		drilChargeGUI.transform.localScale = new Vector3 (1,1,(drillCharge / 8.33f));
		if ( drillCharge < 4)
		{
			drilChargeGUI.renderer.material.color = new Color (0.51f, 0.12f, 0.12f, 0.65f);
		}
		else
		{
			drilChargeGUI.renderer.material.color = new Color (0.00f, 0.58f, 1.00f, 0.65f);
		}
		
		matkapPivot.transform.position = pencilPivot.transform.position;
		
		if (tool == 1)
		{
			hand.GetComponent<Animator>().SetBool("PencilRun", false);
			Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, drillCamPos.transform.position, 0.1f);
			
			if (Camera.main.GetComponent<MainCameraScript>().returnInit == true)
			{
				Camera.main.transform.rotation = Quaternion.Lerp (Camera.main.transform.rotation, drillCamPos.transform.rotation, 0.1f);
			}
			hand.GetComponent<Animator>().SetInteger("Tool", 1);
			drillMesh.transform.position = drillUsePos.transform.position;
			// Pencil derives its wear rate from currentSpeed, so at 2000 the pencil loses 0.005
			// length per step instead of 0.0003 at the hand's 120.
			pencil.GetComponent<Pencil>().currentSpeed = drillSpeed;
			
			if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
			{
				matkapUc.transform.Rotate(0, 2000 * Time.deltaTime, 0);
				// Each held step drains drillWorkSpeed, so with the default 0.2 a full 100 lasts
				// 500 steps. At zero or below, charge is clamped to 0 and the tool drops back to
				// the hand.
				if (drillCharge > 0)
				{
					drillCharge -= drillWorkSpeed;
				}
				else
				{
					drillCharge = 0;
					tool = 0;
				}
			}
			if (pencil.GetComponent<Pencil>().length <= 0)
			{
				tool = 0;
			}
		}
		
		else if (tool == 0)
		{
			Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, handMadeCamPos.transform.position, 0.1f);
			if (Camera.main.GetComponent<MainCameraScript>().returnInit == true)
			{
				Camera.main.transform.rotation = Quaternion.Lerp (Camera.main.transform.rotation, handMadeCamPos.transform.rotation, 0.1f);
			}
			pencil.GetComponent<Pencil>().currentSpeed = handSpeed;
			drillMesh.transform.position = drillChargePos.transform.position;
			hand.GetComponent<Animator>().SetInteger("Tool", 0);
			if ((Input.GetMouseButton(0) || Input.GetMouseButton(1)) && hand.GetComponent<Animator>().GetBool("NewPencil") == false && Pencil.pencilState == 0)
			{
				hand.GetComponent<Animator>().SetBool("PencilRun", true);
			}
			else
			{
				hand.GetComponent<Animator>().SetBool("PencilRun", false);
			}
			// At the default 0.02 per step, regaining 4 charge takes 200 steps. The clamp runs a
			// step after charge passes 100, so it can briefly sit just above 100.
			if (drillCharge <= 100)
			{
				drillCharge += drillChargeSpeed;
			}
			else
			{
				drillCharge = 100;
			}
			if (pencil.GetComponent<Pencil>().length <= 0)
			{
				// Requiring state 0 makes the count and score post happen once per spent pencil,
				// because state 1 is set right after.
				if (Pencil.pencilState == 0)
				{
					PointControl.pencilCounter += 1;
					if(PointControl.pencilCounter == 1)
					{
						GJAPI.Scores.Add(PointControl.pencilCounter + " Pencil", PointControl.pencilCounter, 49779, "");
					}
					else if(PointControl.pencilCounter > 1)
					{
						GJAPI.Scores.Add(PointControl.pencilCounter + " Pencils", PointControl.pencilCounter, 49779, "");
					}
					Pencil.pencilState = 1;
				}
			}
		}
	}
}
