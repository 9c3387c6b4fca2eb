/*
 * Sets one bool parameter on an Animator to valueOnActivate when activated and to its opposite
 * when deactivated; Awake falls back to this object's Animator if none was assigned.
 */
using UnityEngine;

public class AnimatorTrigger : SanityTrigger
{
    [SerializeField]
    private Animator animator;

    [SerializeField]
    private string parameterToToggle;

    [SerializeField]
    private bool valueOnActivate = true;

    void Awake()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
    }

    public override void Activate()
    {
        animator.SetBool(parameterToToggle, valueOnActivate);
    }

    public override void DeactivateInternal()
    {
        animator.SetBool(parameterToToggle, !valueOnActivate);
    }
}
