/// <summary>
/// A card's face in the match-two bonus game.
/// </summary>
[System.Serializable]
public class MatchTwoSprite {
}
