/// <summary>
/// The player robot's animation states. Idle comes first so that the default is no attack.
/// </summary>
public enum Megatron2AnimationStates
{
    Idle,
    Punch,
    Kick
}
