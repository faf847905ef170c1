/*
 * Drives one animal in the scene. Each frame the object's tag and its state flags pick an
 * animation clip to cross-fade, and the animal walks or runs through a loop of waypoints. Once any
 * animal is shot, every instance that is not already attacking chases the player and then plays
 * its attack clip. Coroutines change the flags after fixed delays, so the states can also change
 * between frames. LateUpdate then sets the height that Update left to the terrain height at that
 * spot.
 */
using UnityEngine;
using System.Collections;

public class AnimControler : MonoBehaviour
{
	/// <summary>
	/// Each OnMouseDown takes 100, so at the default of 100 a single tap kills the animal.
	/// </summary>
	public int hp = 100;
	/// <summary>
	/// Update overwrites this with 2 while walking and 3 while running or charging, so the
	/// inspector value is replaced as soon as the animal moves.
	/// </summary>
	public float moveSpeed = 3f;
	/// <summary>
	/// Multiplied by Time.deltaTime to give the Slerp fraction: at 3 and 60 fps each frame closes
	/// about 5% of the remaining turn.
	/// </summary>
	public int rotationSpeed = 3;
	private Vector3 velositydamage;
    private float next;
    public GameObject player;
    private Transform targetobj;
	/// <summary>
	/// Arrival distance: at or below it, a patrol moves on to the next point and a charge turns
	/// into an attack.
	/// </summary>
	public float stop;
	/// <summary>
	/// All movement, rotation and tag checks go through this assigned transform, not through this
	/// component's own transform.
	/// </summary>
	public Transform myTransform;
	/// <summary>
	/// Visited in array order and wrapping to 0 after the last point; Start reads Points[0], so the
	/// array needs at least one entry.
	/// </summary>
	public GameObject[] Points;
	/// <summary>
	/// Update tests idle, walk and run in that order with else-if, so only the first true flag
	/// acts; is_Attack is checked on its own.
	/// </summary>
	public bool is_Idle, is_Walk, is_Run, is_Attack;

	/// <summary>
	/// Static, so it is shared by every instance: one kill starts a charge in all of them, and one
	/// arrival clears it for all.
	/// </summary>
	public static bool is_first_kill = false;
	/// <summary>
	/// Band in which the animal only turns toward its target without moving; with both at 10, only
	/// a distance of exactly 10 falls inside it.
	/// </summary>
	public float range = 10f, range2 = 10f;
	bool is_dead;
	public GameObject currentPoint;
	/// <summary>
	/// Toggled on each idle coroutine, so a Stag's idle periods end alternately in run and walk.
	/// </summary>
	bool is_change;
	/// <summary>
	/// True from the start of an idle coroutine until 15 seconds later, which stops the idle branch
	/// from stacking new timers.
	/// </summary>
	bool is_idleTimer;
	GameController gameControler;
	int index;
	Timer timer;

    void Start()
    {
		index = 0;
		currentPoint = Points[index];
		targetobj = currentPoint.transform;
		is_dead = false;
		// The field is static and keeps its value across scene loads, so each instance clears it
		// on start.
		is_first_kill = false;
		// GameObject.Find returns null if no object has this name, and GetComponent on that null
		// throws.
		gameControler = GameObject.Find("GameManager").GetComponent<GameController>();
    }

	/// <summary>
	/// Runs after every Update, so the horizontal movement made there is kept and only Y is
	/// replaced; SampleHeight is relative to the terrain's origin, which is why the terrain's own y
	/// is added.
	/// </summary>
	void LateUpdate()
	{
		Vector3 terrainY = myTransform.position;
		terrainY.y = Terrain.activeTerrain.SampleHeight(myTransform.position) + Terrain.activeTerrain.transform.position.y;
		myTransform.transform.position = terrainY;
	}
	void Update ()
	{
		if (is_Idle)
		{
			// The tag picks the clip name; any other tag leaves the current clip playing.
			// CrossFade is called again every frame while the flag stays set.
			if( myTransform.gameObject.tag == "Stag")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["idle1"].clip;
				GetComponent<Animation> ().CrossFade("idle1",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Bear")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["idle4Legs"].clip;
				GetComponent<Animation> ().CrossFade("idle4Legs",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Wolf")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["idleLookAround"].clip;
				GetComponent<Animation> ().CrossFade("idleLookAround",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Boar")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["idle1"].clip;
				GetComponent<Animation> ().CrossFade("idle1",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Fox")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["idle1"].clip;
				GetComponent<Animation> ().CrossFade("idle1",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Rhino")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["idleEat"].clip;
				GetComponent<Animation> ().CrossFade("idleEat",1f,PlayMode.StopAll);
			}
			Debug.Log ("idle");
			// Only Stags leave idle through this timer; other tags stay idle until a flag is
			// changed elsewhere.
			if(myTransform.gameObject.tag == "Stag" && !is_idleTimer)
			{
				// One idle timer at a time: a new one starts only after the last has ended.
				ApplyAnimIdle ();
			}
		}
		else if (is_Walk)
		{
			if( myTransform.gameObject.tag == "Stag")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["walk"].clip;
				GetComponent<Animation> ().CrossFade("walk",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Bear")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["walk"].clip;
				GetComponent<Animation> ().CrossFade("walk",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Wolf")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["walk"].clip;
				GetComponent<Animation> ().CrossFade("walk",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Boar")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["walk"].clip;
				GetComponent<Animation> ().CrossFade("walk",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Fox")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["walk"].clip;
				GetComponent<Animation> ().CrossFade("walk",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Rhino")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["walk"].clip;
				GetComponent<Animation> ().CrossFade("walk",1f,PlayMode.StopAll);
			}
			Debug.Log ("walk");
			moveSpeed = 2;
			float distance = Vector3.Distance (myTransform.position, targetobj.position);
			// Inside the band, the animal turns but does not move.
			if (distance <= range2 && distance >= range) {
				Debug.Log ("distance : " + distance + "distance : " + range + "range2" + range2);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			} else if (distance > stop) {
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			} else if (distance <= stop) {
				// Trace for a Stag: the run coroutine sets idle, and on the next frame the idle
				// branch starts the idle coroutine. At 5 s the run coroutine sets run, at 10 s the
				// idle coroutine sets run or walk from is_change, and at 15 s its timer clears.
				// Whichever coroutine writes last decides the state.
				if (index >= Points.Length - 1) {
					if( myTransform.gameObject.tag == "Stag")
						ApplyAnimRun ();
					index = 0;
				} else {
					if( myTransform.gameObject.tag == "Stag")
						ApplyAnimWalk ();
					index ++;
				}
				// Switches to the next point and turns one step toward it in the same frame.
				currentPoint = Points [index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			}
		}
		else if (is_Run)
		{
			if( myTransform.gameObject.tag == "Stag")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Bear")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Wolf")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Boar")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Fox")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Rhino")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			Debug.Log ("run");
			moveSpeed = 3;
			float distance = Vector3.Distance (myTransform.position, targetobj.position);
			if (distance <= range2 && distance >= range) {
				Debug.Log ("distance : " + distance + "distance : " + range + "range2" + range2);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			} else if (distance > stop) {
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			} else if (distance <= stop) {
				// Mirrors walking with the outcomes swapped: the last point leads to walking after
				// the pause, and any other point leads to running.
				if (index >= Points.Length - 1) {
					if( myTransform.gameObject.tag == "Stag")
						ApplyAnimWalk ();
					index = 0;
				} else {
					if( myTransform.gameObject.tag == "Stag")
						ApplyAnimRun ();
					index ++;
				}
				currentPoint = Points [index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			}
		}
		
		// Runs after the state branches in the same frame. Clearing idle, walk and run means later
		// frames skip the patrol entirely.
		if (is_first_kill && !is_Attack) {
			is_Run = false;
			is_Idle = false;
			is_Walk = false;
			Debug.Log("Attack1");
			if( myTransform.gameObject.tag == "Stag")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Bear")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Wolf")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Boar")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Fox")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Rhino")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["run"].clip;
				GetComponent<Animation> ().CrossFade("run",1f,PlayMode.StopAll);
			}
			// Set again every frame; currentPoint keeps the patrol point, but the charge does not
			// return to it.
			targetobj = player.transform;
			moveSpeed = 3;
			float distance = Vector3.Distance (myTransform.position, targetobj.position);
			// Same bands as patrol, with the player as the target.
			if (distance <= range2 && distance >= range) {
				Debug.Log ("distance : " + distance + "distance : " + range + "range2" + range2);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			} else if (distance > stop) {
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			} else if (distance <= stop) {
				// Clearing the static flag here also ends the charge block for every other
				// instance that has not yet arrived.
				is_Attack = true;
				is_Run = false;
				is_Idle = false;
				is_Walk = false;
				is_first_kill = false;
				gameControler.isAttack = true;
				Debug.Log("Attack1" + is_first_kill);
			}

		}

		// Nothing in this class sets is_Attack back to false, and the charge block requires it to
		// be false, so from here the animal stays in place and replays its attack clip every
		// frame.
		if (is_Attack)
		{

			if( myTransform.gameObject.tag == "Stag")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["hornAttack1"].clip;
				GetComponent<Animation> ().CrossFade("hornAttack1",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Bear")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["4LegsBiteAttack"].clip;
				GetComponent<Animation> ().CrossFade("4LegsBiteAttack",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Wolf")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["standBite"].clip;
				GetComponent<Animation> ().CrossFade("standBite",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Boar")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["attack1"].clip;
				GetComponent<Animation> ().CrossFade("attack1",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Fox")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["bite"].clip;
				GetComponent<Animation> ().CrossFade("bite",1f,PlayMode.StopAll);
			}
			else if( myTransform.gameObject.tag == "Rhino")
			{
				GetComponent<Animation>().clip = GetComponent<Animation> ()["simpleAttack"].clip;
				GetComponent<Animation> ().CrossFade("simpleAttack",1f,PlayMode.StopAll);
			}
		}
		
    }
	
	/// <summary>
	/// The player's shot, when the animal is tapped: a shot takes 100 hp, and at 0 the animal falls,
	/// counts toward the level's target and sets the others charging.
	/// </summary>
	void OnMouseDown()
	{
		// is_dead stops a second kill from being counted twice; SetActive(false) also stops this
		// object's Update and its running coroutines.
		hp -= 100;
		if (hp <= 0 && !is_dead)
		{
			is_dead = true;
			is_first_kill = true;
			gameControler.targetCounter++;
			gameControler.ishit = true;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// None of these stops an earlier coroutine, so several can run at once and overwrite each
	/// other's flags.
	/// </summary>
	public void ApplyAnimWalk()
	{
		StartCoroutine(AnimationChangeWalk());
	}
	
	public void ApplyAnimRun()
	{
		StartCoroutine(AnimationChangeRun());
	}
	
	public void ApplyAnimIdle()
	{		
		StartCoroutine(AnimationChangeIdle());
	}
	
	/// <summary>
	/// Idle for 5 seconds, then walk.
	/// </summary>
	IEnumerator AnimationChangeWalk()
	{
		is_Idle = true;
		is_Walk = false;
		is_Run = false;
		yield return new WaitForSeconds(5f);
		is_Idle = false;
		is_Run = false;
		is_Walk = true;
	}
	
	/// <summary>
	/// Idle for 5 seconds, then run.
	/// </summary>
	IEnumerator AnimationChangeRun()
	{	
		is_Idle = true;
		is_Run = false;
		is_Walk = false;
		yield return new WaitForSeconds(5f);
		is_Idle = false;
		is_Walk = false;
		is_Run = true;
	}
	
	IEnumerator AnimationChangeIdle()
	{
		is_idleTimer = true;
		is_Idle = true;
		is_Run = false;
		is_Walk = false;
		// Toggled before the wait: the first call sets is_change to true, so that idle period ends
		// in running, and the next one ends in walking.
		if (is_change) 
		{
			is_change = false;
		} 
		else 
		{
			is_change = true;
		}
		yield return new WaitForSeconds(10f);
		is_Idle = false;
		if (is_change) 
		{			
			is_Walk = false;
			is_Run = true;
		} 
		else 
		{
			is_Walk = true;
			is_Run = false;
		}
		// The extra 5 seconds keeps is_idleTimer set, so a new idle period cannot start from the
		// idle branch until 15 seconds after this one began.
		yield return new WaitForSeconds(5f);
		is_idleTimer = false;
	}
}
