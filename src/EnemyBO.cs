using UnityEngine;

/// <summary>
/// Enemy business object which has important properties of the enemies in game.
/// </summary>
public class EnemyBO{
	/// <summary>
	/// SHARK is the only enemy kind.
	/// </summary>
	public enum Enemies{SHARK};
	public Enemies enemyName;
	public Vector3 enemyPosition;
	public Quaternion enemyRotation;
	public EnemyBO(){
		enemyPosition=Vector3.zero;
		enemyRotation=Quaternion.identity;
	}
}
