using UnityEngine;

public class EnemyAI : MonoBehaviour {

	public Transform target;
	public int movespeed;
	public int rotationSpeed;
	public float maxdistance;

	public int locatedistance;

	public int valuecheck;
	public int valuecheck2;

	public Vector3 dir;
	public Vector3 dir2;

	public bool isMoving;

	public Animator anim;

	public bool flipped;
	
	Transform myTransform; //Current transform data of the enemy


	void Awake()
	{
	
		myTransform = transform; //Cache the transform of the object for processing

		
		anim = GetComponentInChildren<Animator>();

	}
	
	void Start()
	{


		target = GameObject.FindGameObjectWithTag("Player").transform; //target the player
		dir2 = dir;
		valuecheck = valuecheck2;
	}
	
	void Update()
	{
		
		valueCheck();
		Flip();

		

		anim.SetBool("isMoving", isMoving);

		if (dir2 != dir)
		{
			isMoving = true;
			dir2 = dir;
		}
		else
		{
			isMoving = false;
		}

		if ((Vector3.Distance(target.position, myTransform.position) < locatedistance) && (Vector3.Distance(target.position, myTransform.position) > maxdistance)) //detect range between the target and the enemy
		{
				dir = (target.position - myTransform.position); ///look at the player
				dir.Normalize();	//normalize the direction and speed
				myTransform.position += dir * movespeed * Time.deltaTime; //Translate the position
				isMoving = true;
		}
	}

	void valueCheck()
	{
		if (dir.x > 0)
		{
			valuecheck = 1;
		}
		else
			valuecheck = 0;
	}

	void Flip()
	{
		if (valuecheck2 != valuecheck)
		{

			myTransform.Rotate(Vector3.up, 180, Space.Self);   //rotates the character 180 in the y axis locally
			valuecheck2 = valuecheck;
		}
	}
}
