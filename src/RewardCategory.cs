/// <summary>
/// The kind of reward a card pays.
/// </summary>
public enum RewardCategory {
	Coins,
	Gems
}
