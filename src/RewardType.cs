/// <summary>
/// Reward kinds; each name plus Img or Lbl names its reward object.
/// </summary>
public enum RewardType {
    MEAT,
    LEAF,
    SHIT,
    STAR,
    GEM
}
