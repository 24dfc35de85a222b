/*
 * Moves and turns the player from joystick and swipe input through a CharacterController.
 * InitializeComponents must run before NavigatePlayer, which uses the controller it assigns. Each
 * NavigatePlayer call reads the axes, unless the level's point target is reached or a tutorial
 * step blocks them. It maps the vertical axis to speed, background volume and the "motion" float.
 * It then moves along the player's flat forward direction and applies swipe and joystick yaw.
 * Animator values go to the robot animator when it is active, otherwise to the dragon animator.
 */
using UnityEngine;
using System.Linq;
using System;

public class Player : MonoBehaviour
{

	/// <summary>
	/// Class which holds and manage the activity of player
	/// </summary>

	protected CharacterController controller;
	protected GameObject playerObject;
	protected Transform playerTransform;
	protected Rigidbody playerRigidbody;
	protected PlayerAnimation playerAnimation;
	protected PlayerHealth playerHealth;
	Vector3 moveDirection = Vector3.zero;
	bool isRotationStart = false;
	Vector3 restrictedRotationY;
	/// <summary>
	/// Last axes used by NavigatePlayer, shown read-only in the inspector and overwritten on every
	/// call.
	/// </summary>
	[ReadOnlyAttribute]
	public float x;
	[ReadOnlyAttribute]
	public float y;

	/// <summary>
	/// Degrees per second of joystick yaw at full deflection.
	/// </summary>
	float turnSpeed = 65f;
	public float swipeSpeed = 1;
	float Gravity = 200;
	public float moveSpeed = 12f;
	Vector3 eulerAngles;
	Vector3 lastValidPosition;


	int randomIdle;
	// Use this Initializing joystick
	public void InitializeJoystick()
	{
		x = y = 0;
	}
	// Use this to iniiatize components
	public void InitializeComponents()
	{
		playerObject = this.gameObject;
		playerTransform = transform;
		playerRigidbody = GetComponent<Rigidbody>();
		playerAnimation = new PlayerAnimation(GetComponent<Animator>());
		// Player health starts at 20.
		playerHealth = new PlayerHealth(20);
		controller = GetComponent<CharacterController>();
	}

	// Use this to intialize parameters
	public void IntializeParamters(float speed)
	{
		turnSpeed = 65f;
	}



	// Use this for Navigating player character in game
	public void NavigatePlayer()
	{
		// Once points reach this level's target, input stops and both axes are zero; the two
		// conditions are exclusive, so only one branch runs.
		if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel])
		{
			SingeltonBase<SoundManager>.Instance.stopRunSound();
			x = y = 0;
		}
		if (Variables.points < Constants.LevelTargetPoints[UserPrefs.currentLevel])
		{
			// fetching Input from Joystick
			x = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
			y = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
		}
		if (!UserPrefs.isTutorialFinished)
		{
			// The joystick tutorial allows only forward and back; the attack tutorial freezes
			// movement.
			if (SingletonForScripts<References>.Instance._tutorialManager.currentTutorialState.Equals(TutorialManager.TutorialState.JOYSTICK_TUTORIAL))
			{
				x = 0;
			}
			if (SingletonForScripts<References>.Instance._tutorialManager.currentTutorialState.Equals(TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL))
			{
				x = y = 0;
			}

		}

		if (y != 0)
		{
			// Any forward or back input ends the camera's fight sequence.
			SingletonForScripts<References>.Instance.smooth_follow.isFightSequence = false;
		}
		// Every forward band uses speed 12 and y is snapped to 1, so y = 0.3 moves at 12 units per
		// second. Only the 0.2–0.4 band stops the run sound and sets volume 0.71; the others set
		// 0.45 only while the robot is in MovementBlendTree.
		if (y > 0.2f) {
			if (y < 0.4f) {
				SingeltonBase<SoundManager>.Instance.stopRunSound ();
				SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume=0.71f;
				moveSpeed = 12f;
			} else if (y >= 0.4f && y < 0.8f) {
				if(SingletonForScripts<References>.Instance.RoboAnimator.GetCurrentAnimatorStateInfo (0).IsName("MovementBlendTree"))
				{
					SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume=0.45f;
				}
				moveSpeed = 12f;

			} else {
				if(SingletonForScripts<References>.Instance.RoboAnimator.GetCurrentAnimatorStateInfo (0).IsName("MovementBlendTree"))
				{
					SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume=0.45f;
				}
				moveSpeed = 12f;
			}
			if(SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy)
			{
				SingletonForScripts<References>.Instance.RoboAnimator.SetFloat("motion" , 1f);
			}
			else if(SingletonForScripts<References>.Instance.DragonAnimator.gameObject.activeInHierarchy)
			{
				SingletonForScripts<References>.Instance.DragonAnimator.SetFloat("motion" , 1f);
			}
			y = 1f;
		} else if (y < -0.2f) {
			// Backward keeps the raw y at half speed: y = -1 gives 6 units per second and y = -0.5
			// gives 3. A nonzero y between -0.2 and 0.2 matches no branch, so the previous speed
			// and motion value stay.
			moveSpeed = 6f;
			if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy) {
				SingletonForScripts<References>.Instance.RoboAnimator.SetFloat("motion" , -0.8f);

			}
			else if(SingletonForScripts<References>.Instance.DragonAnimator.gameObject.activeInHierarchy)
			{
				SingletonForScripts<References>.Instance.DragonAnimator.SetFloat("motion" , -0.8f);
			}
			SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume=0.45f;
		} else if (y == 0) {
			if(SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy)
			{
				SingletonForScripts<References>.Instance.RoboAnimator.SetFloat("motion" , 0f);
			}
			else if(SingletonForScripts<References>.Instance.DragonAnimator.gameObject.activeInHierarchy)
			{
				SingletonForScripts<References>.Instance.DragonAnimator.SetFloat("motion" , 0f);
			}

			SingeltonBase<SoundManager>.Instance.stopRunSound();
		}
		// Local forward is turned into world space and its vertical part removed, so slopes add no
		// vertical speed.
		moveDirection = new Vector3(0, 0, y);
		moveDirection = transform.TransformDirection(moveDirection);

		moveDirection *= moveSpeed;
		moveDirection.y = 0;
		// With the controller disabled the player does not move, but the turning below still
		// applies.
		if (controller.enabled) {
			controller.Move (moveDirection * Time.deltaTime);

		}
		// Turning by swipe
		transform.Rotate(0,ETCInput.GetAxis("HorizontalNew")*swipeSpeed*Time.deltaTime, 0);

		// Turning by joystick
		if (x > 0.01f || x < -0.01f)
		{
			transform.Rotate(0, x * turnSpeed * Time.deltaTime, 0);
		}


	}

	// Initialize parameters for Idle Animation
	private void SetRandomIdle()
	{
		// The integer Range excludes 3, so the idle index is 0, 1 or 2.
		randomIdle = UnityEngine.Random.Range(0, 3);
		if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy) {
			SingletonForScripts<References>.Instance.RoboAnimator.SetInteger("Idle", randomIdle);
		}
		else if(SingletonForScripts<References>.Instance.DragonAnimator.gameObject.activeInHierarchy)
		{
			SingletonForScripts<References>.Instance.DragonAnimator.SetInteger("Idle", randomIdle);
		}
	}



	// Use this to play hit reaction animation when player character get hit
	public void GetHit(int damage, int hitTrigger)
	{
		// Switches the Animator to root motion.
		GetComponent<Animator>().applyRootMotion = true;

	}
	// Use this to play hit reaction animation when player character get hit
	public void HitAnimation()
	{
		playerAnimation.GetHitAnimation();

	}
	// Use this to restart gameplay
	void restartGamePlay()
	{
		// Reloads the scene named Gameplay.
		Application.LoadLevel("Gameplay");
	}
	// Use this to start character rotation
	protected void startRotaion()
	{
		isRotationStart = true;
	}



}
