/*
 * On entering the animator state it is attached to, it calls End on the ArrowPointer on the
 * animator's object or one of its parents.
 */
using UnityEngine;

public class SMBArrowPointer : StateMachineBehaviour
{    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<ArrowPointer>().End();
    }
}
