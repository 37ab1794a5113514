/// <summary>
/// Reward kinds for rewarded videos: a health reward, or none.
/// </summary>
public enum RewardedVideoType {
	HealthReward,
	none
}
