/*
 * Counts level time while running and shows it on screen as mm:ss. It removes game-play medals as
 * thresholds pass, and the medals count left decides how many level-complete medals MedalsShow
 * turns on. TimeStopResume pauses or resumes the count. GameOverTime writes the final time to the
 * game over text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSystem : MonoBehaviour {

	public Text timer;
	public Text game_over_time;
	public GameObject[] game_play_medals;
	public GameObject[] level_complete_medals;
	private int medals = 3;

	public static bool is_time_up;

	private float time;
	private string timeFormat;
	private GameManager manager;
	private bool check;

	public float[] required_time;

	void Start() {
		manager = GetComponent <GameManager> ();
		time = 0;
		check = true;
	}
	void Update() {

		// Stays true from Start until TimeStopResume(false), so a paused count neither advances
		// nor changes medals.
		if(check) {
			time = time + Time.deltaTime;
			float minutes = time/60;
			int wholeMinutes = (int)minutes;
			float seconds = time%60;
			int wholeSeconds = (int)seconds;
			

			// Example: 125.7 seconds gives 2 whole minutes and 5 whole seconds, so the text reads
			// "02:05".
			timeFormat = string.Format("{0:00}:{1:00}",wholeMinutes,wholeSeconds);
			timer.text = timeFormat;

			// Integer division in whole seconds. At 95 seconds, required_sec is 3 and required_min
			// is 1.
			int required_sec = (int)time /30;
			int required_min = (int)time/60;
			
			// For level 0, 30 to 59 seconds drops to two medals. From 60 seconds required_sec is
			// already 2, so the else branch matches required_min 1 and drops to one. The value
			// holds after the window passes.
			if(required_sec == DataStorage.current_level+1) {
				medals = 2;
				game_play_medals[2].SetActive(false);
			} else if(required_min == DataStorage.current_level+1) {
				medals = 1;
				game_play_medals[1].SetActive(false);
			}
		}
	}
	
	public void TimeStopResume(bool value) {
		check = value;
	}
	/// <summary>
	/// Uses the time accumulated in Update and stays frozen once TimeStopResume(false) stops the
	/// count.
	/// </summary>
	public void GameOverTime() {
		float minutes = time/60;
		int wholeMinutes = (int)minutes;
		float seconds = time%60;
		int wholeSeconds = (int)seconds;
		
		timeFormat = string.Format("{0:00}:{1:00}",wholeMinutes,wholeSeconds);
		game_over_time.text = timeFormat;
		
		float previous_time = DataStorage.BestTime(DataStorage.current_level);
	}

	/// <summary>
	/// Turns on the first medals entries and turns off the rest. With one medal left, only index 0
	/// shows.
	/// </summary>
	public void MedalsShow() {
		for(int i=0; i < level_complete_medals.Length; i++) {
			if(i < medals)
				level_complete_medals[i].SetActive(true);
			else
				level_complete_medals[i].SetActive(false);
		}
	}
}
