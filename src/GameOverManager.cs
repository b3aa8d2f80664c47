/*
 * Runs the end-of-level sequence for a win or a loss. LevelComplete or LevelFail, called during
 * GAMEPLAY, records which outcome applies and switches to CAMERAROTATION: a win after a 0.1 second
 * delay, a loss at once. Update then advances the rotate counter for about 0.6 seconds and
 * schedules setIsLevelCompletion once. When that fires, the next Update moves to the rate-us,
 * level-complete or level-fail state. The rotate, isCompleteRotation, isLevelCompletion and state
 * fields carry the sequence from one frame to the next.
 */
using UnityEngine;

/// <summary>
/// Rotates the camera when the level is complete or level fails
/// </summary>

public class GameOverManager : MonoBehaviour {
	
	private GameObject player;
	private float rotate;
	private int rotationAngle=250;
	private bool isRotateCamera=false;
	private Animator anim;
	private bool isCompleteRotation=false;
	private bool isLevelCompletion=false;
	private enum LevelState {LEVELCOMPLETE,LEVELFAIL};
	private LevelState state;
	
	void Start () {
		
		anim=GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		isRotateCamera=false;
		player=GameObject.FindWithTag("Player");
		
	}
	
	void Update () {
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.CAMERAROTATION) {
			// rotate counts degrees at 250 per second, so it passes 150 after about 0.6 seconds.
			// On a loss it acts only as a timer.
			if(rotate<150)
			{
				rotate=rotate+rotationAngle*Time.deltaTime;
				if(state.Equals(LevelState.LEVELFAIL)){
					// Each frame raises EmptyBody by 2 and sets its z to -5, until its y reaches
					// 3. For example, a y of 1 becomes 3 after one step.
					if(GameObject.Find("EmptyBody").transform.localPosition.y<3)
						GameObject.Find("EmptyBody").transform.localPosition=new Vector3(GameObject.Find("EmptyBody").transform.localPosition.x,GameObject.Find("EmptyBody").transform.localPosition.y+2,-5);
				}else if(state.Equals(LevelState.LEVELCOMPLETE)){
						// On a win, this object orbits the player about the world up axis by about
						// 150 degrees in total.
						transform.RotateAround(player.transform.position,Vector3.up,Time.deltaTime*rotationAngle);	
					}
			}else if(!isCompleteRotation)
			{
				// The flag ensures setIsLevelCompletion is scheduled only once per sequence. The
				// wait is 4.5 seconds after a win and 1.5 seconds after a loss.
				isCompleteRotation=true;
				
				if(state.Equals(LevelState.LEVELCOMPLETE)){
					Invoke ("setIsLevelCompletion",4.5f);
				}else if(state.Equals(LevelState.LEVELFAIL)){
					Invoke ("setIsLevelCompletion",1.5f);
				}	
			}
			// The flag is cleared at once, so the final state change happens in only one frame.
			if(isLevelCompletion){
				isLevelCompletion=false;
				if(state.Equals(LevelState.LEVELCOMPLETE)){
					Variables.rateCount++;
					// After every third win, the rate-us state is shown unless UserPrefs.isRatesUS
					// is set. The counter resets only when that prompt appears.
					if(Variables.rateCount>=3 && !UserPrefs.isRatesUS)
					{
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.RATEUS);
						Variables.rateCount=0;
					}
					else
					{
						GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("MovementFactor",0);
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND,GameManager.GameState.LEVELCOMPLETE);
					}
				}else if(state.Equals(LevelState.LEVELFAIL)){
					GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("MovementFactor",0);
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAIL,GameManager.GameState.LEVELFAIL);
				}
			}
		}
	}
	/// <summary>
	/// Runs only during GAMEPLAY and not again while the switch to CAMERAROTATION is pending, so
	/// repeated triggers cannot award the challenge reward twice.
	/// </summary>
	public	void LevelComplete()
	{
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.GAMEPLAY && !IsInvoking("setCameraRotation")) {
			Instantiate(Resources.Load("uGUIMenus/UnInteractable"));
			GetComponent<CameraDistanceController>().enabled=false;
			// The follow distance grows by 2 in both the shared Variables value and SmoothFollow,
			// with CameraDistanceController turned off first.
			Variables.cameraDistance+=2f;
			GetComponent<SmoothFollow>().myDistance+=2f;
			state=LevelState.LEVELCOMPLETE;
			player.GetComponent<PlayerRunningEffectController>().stopRunEffect();
			player.GetComponent<PlayerController>().enabled=false;
			// The state stays GAMEPLAY for this 0.1 seconds. The IsInvoking check above blocks
			// repeat calls during that time.
			Invoke ("setCameraRotation",0.1f);
			// The reward is added once per completed challenge.
			SingeltonBase<GameManager>.Instance.AddCoins(Constants.CHALLENGE_REWARD);
			
			if(UserPrefs.currentLevel==0 || UserPrefs.currentLevel==1)
			{
				// For levels 0 and 1, the player's position is stored at a fixed height of 1,
				// together with its rotation.
				LoinGenration.CrocodilePosition=new Vector3(player.transform.position.x,1,player.transform.position.z);
				LoinGenration.CrocodileRotation=player.transform.eulerAngles;
			}
			SingeltonBase<SoundManager>.Instance.muteMusicExceptEffectSource();
		}
	}
	public	void LevelFail()
	{
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState()==GameManager.GameState.GAMEPLAY) {
			// The state changes at once, so later LevelFail or LevelComplete calls fail the
			// GAMEPLAY check.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.CAMERAROTATION);
			anim.SetBool("IsIdle",false);
			anim.SetFloat("MovementFactor",0);
			anim.SetBool("IsDeath",true);
			player.GetComponent<PlayerController>().enabled=false;
			state=LevelState.LEVELFAIL;
		}
	}
	private void setCameraRotation()
	{
		// SmoothFollow on this object is turned off before Update begins orbiting it.
		GetComponent<SmoothFollow>().enabled=false;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.CAMERAROTATION);
	}
	private void setIsLevelCompletion()
	{
		isLevelCompletion=true;
		// The normal time scale is restored before the final state change in the next Update.
		Time.timeScale=1;
	}
}
