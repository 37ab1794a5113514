/*
 * Feeds mobile touch, tilt or wheel input into the player's vehicle controller every frame. It
 * also tunes the engine audio from the throttle value. On Android and iPhone the vehicle's
 * standard input is disabled and the controller is cached. UI callbacks set the throttle, the
 * button steer value and which steering source is used. On other platforms vc stays null, so only
 * the standard input drives the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleControl : MonoBehaviour {

	public Text steer_text_value;
	public AudioSource audio_source;
	private GameObject player;
	private EVP.VehicleController vc;
	private SteeringWheel steer_wheel;
	private Rigidbody vehicle_rigidbody;
	private float velocity, steer_value;
	private int input_choice;
	private bool is_game_over;
	
	void Start() {
		
		steer_wheel = GetComponent<SteeringWheel>();

		player = GameObject.FindGameObjectWithTag("Player");
		// Expects an object tagged Player carrying EVP.VehicleStandardInput.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			player.GetComponent<EVP.VehicleStandardInput>().enabled = false;
			vc = player.GetComponent<EVP.VehicleController>();
		} else {
			player.GetComponent<EVP.VehicleStandardInput>().enabled = true;
		}

		vehicle_rigidbody = player.GetComponent<Rigidbody>();
	}
	

	void Update() {
		// Null off mobile, since vc is only assigned in the mobile branch of Start.
		if(vc != null) {
			vc.throttleInput = velocity;
			
			// Input choice 0 is buttons, 1 is tilt and 2 is the steering wheel, as
			// GameManager.ControlSwitching lays them out. Any other value leaves the last steer
			// input in place.
			if(input_choice == 0) {
				vc.steerInput = steer_value;
			} else if(input_choice == 1) {
				// Scales the device's sideways tilt by 5 before it is used as steer input.
				vc.steerInput = Input.acceleration.x*5;
			} else if(input_choice == 2) {
				vc.steerInput = steer_wheel.GetClampedValue();
			}
		}
	}
	
	/// <summary>
	/// Throttle is 1 forward, -1 reverse and anything else idle. Update copies it into the
	/// controller on the next frame.
	/// </summary>
	public void VelocityInput(int value) {
		velocity = value;

		// After StopAudioSource the throttle still updates but the audio volume and pitch are left
		// as they were.
		if(!is_game_over) {
			if(value == 1) {
				audio_source.volume = DataStorage.SoundVolume();
				audio_source.pitch = 1f;
			} else if(value == -1) {
				audio_source.volume = DataStorage.SoundVolume();
				audio_source.pitch = 1.1f;
			} else {
				// Idle plays at a third of the stored sound volume. Reverse plays at full volume
				// and 1.1 pitch.
				audio_source.volume = DataStorage.SoundVolume()/3;
				audio_source.pitch = 1;
			}
		}
		Debug.Log(value + "  1    " +is_game_over);
	}

	/// <summary>
	/// Sets a one-way flag; nothing here clears it again.
	/// </summary>
	public void StopAudioSource() {
		is_game_over = true;
	}
	public void SteerInput(int value) {
		steer_value = value;
	}

	public void SteeringInputChoice(int value) {
		input_choice = value;
	}

	/// <summary>
	/// Sets the player's rotation to zero on all axes; position is left unchanged.
	/// </summary>
	public void Reset() {
		player.transform.rotation = Quaternion.Euler(Vector3.zero);
	}
}
