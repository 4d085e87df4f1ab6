/// <summary>
/// Enemy animation states; EWalk is the only one, hence the default.
/// </summary>
public enum EnemyAnimationScript
{
    EWalk
}
