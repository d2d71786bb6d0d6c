/// <summary>
/// Names the two wheel positions, back and forward.
/// </summary>
public enum Wheeles {
  Back,
  Forward
}
