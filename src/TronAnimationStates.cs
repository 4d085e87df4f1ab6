/// <summary>
/// Idle comes first: Kick as the default would fire the kick effects on any contact.
/// </summary>
public enum TronAnimationStates
{
    Idle,
    Kick
}
