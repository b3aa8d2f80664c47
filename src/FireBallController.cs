/*
 * Fire ball spell set up at speed 15 that, once thrown, flies forward each frame and deals 2
 * damage to the first enemy it touches, leaving an explosion in its place.
 */
using UnityEngine;

public class FireBallController : Spell{

	private GameObject fireBallExplosion;

	void Awake(){

		fireBallExplosion = (GameObject)Resources.Load("Effects/FireBallExplosion");

		// Must come before Play and searchEnemy, which use the particle system and transform it
		// stores.
		initializeParamters(15.0f);


		spellParticles.Play();
		searchEnemy();
	}


	// Update is called once per frame
	void Update () {


		if(isSpellThrown)
		{
			projectile();
		}
	}



	void OnTriggerEnter(Collider obj)
	{
		if(obj.CompareTag("Enemy"))
		{
			obj.GetComponent<NPCEnemy>().getHit(2);
			Instantiate(fireBallExplosion, transform.position, transform.rotation);
			Destroy(spellTransform.gameObject);
		}
	}



}
