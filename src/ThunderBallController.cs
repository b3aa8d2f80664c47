/*
 * Thunder ball spell set up at speed 25 that, once thrown, flies forward each frame and deals 4
 * damage to the first enemy it touches, leaving an explosion in its place.
 */
using UnityEngine;

public class ThunderBallController : Spell {

	private GameObject thunderBallExplosion;

	void Awake()
	{
		thunderBallExplosion = (GameObject)Resources.Load("Effects/ThunderBallExplosion");

		// Must come before Play and searchEnemy, which use the particle system and transform it
		// stores.
		initializeParamters(25.0f);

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
			obj.GetComponent<NPCEnemy>().getHit(4);
			Instantiate(thunderBallExplosion, transform.position, transform.rotation);
			Destroy(spellTransform.gameObject);
		}
	}



}
