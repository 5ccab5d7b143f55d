/// <summary>
/// How an AI car drives: straight on, or changing lane now and then.
/// </summary>
public enum AIType
{
    Vertical,
    Chanage
}
