using UnityEngine;

public class Spell : MonoBehaviour 
{

	protected ParticleSystem spellParticles; 
	protected Transform spellTransform; 

	Transform targetEnemy;
	float spellTurnSpeed;
	float projectileSpeed;
	float searchRadius;
	float fieldOfViewAngle;
	protected bool isSpellThrown;
	bool targetFound;

	//for the initial searching point
	Vector3 startingPos;



	//set up the parameters the spell needs to fly and search for enemies
	public void initializeParamters(float projectileSpeed)
	{
		spellParticles = GetComponent<ParticleSystem>();
		spellTransform = transform;

		this.projectileSpeed = projectileSpeed;
		spellTurnSpeed = 3.0f;

		// Enemies count when within 150 units and less than 65 degrees (half of 130) from the
		// spell's forward.
		searchRadius = 150.0f;
		fieldOfViewAngle = 130;

		isSpellThrown = false;
		targetFound = false;

		startingPos = spellTransform.position;
	}



	//move the spell forward, turning towards the target if one was found
	public void projectile () {

		if(targetFound)
		{
			UtilityFunctions.lookAtTarget(spellTransform, targetEnemy, spellTurnSpeed);
		}

		//always translate the spell in the forward direction
		transform.Translate(Vector3.forward*Time.deltaTime*projectileSpeed);
	}



	//search for the first enemy within range and inside the field of view
	public void searchEnemy()
	{
		Collider[] enemyDetection = Physics.OverlapSphere(spellTransform.position, searchRadius);

		for(int i = 0; i<enemyDetection.Length; i++)
		{
			if(enemyDetection[i].CompareTag("Enemy"))
			{
				Vector3 enemyDir = enemyDetection[i].transform.position - spellTransform.position;
				float enemyAngle = Vector3.Angle(enemyDir, spellTransform.forward);

				if(enemyAngle < fieldOfViewAngle*0.5f)
				{
					targetEnemy = enemyDetection[i].transform;
					targetFound = true;
					break;
				}
			}
		}
	}



	//function to call that allow the spell to be thrown
	public void throwSpell()
	{
		isSpellThrown = true;
	}
	



}
