using UnityEngine;

/// <summary>
/// Sits beside the player robot's Animator and holds the robot's current animation state, which the
/// enemies read every frame.
/// </summary>
public class CharacterScript : MonoBehaviour
{
    public Megatron2AnimationStates currentState;
}
