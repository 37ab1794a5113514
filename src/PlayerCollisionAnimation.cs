/*
 * Plays the rider's hit animation for the side a collision came from. It plays only above a speed
 * of 10 in either direction and at most once per two seconds.
 */
using UnityEngine;
using System.Collections;
using EVP;
public class PlayerCollisionAnimation : MonoBehaviour {

    //[in this scripts use for collision animation]

    //-------------------public variables---------------------on inspector
    public Animation character_anim;//load Animation compontent from player

    //-------------------private variables--------------------

    bool already_animation_play;//to handle scope for multiple collision 
    public VehicleController vc;

    #region on collision action
    public void PlayerAnimationPlay(int value)
    {
        if (already_animation_play == false)
        {
            // Both signs are tested, so a fast hit counts whichever way the car is moving.
            if (vc.speed > 10 || vc.speed < -10)
            {
                already_animation_play = true;
                if (value == 1)
                {
                    character_anim.Play("Forward");
                }
                else if (value == 2)
                {
                    character_anim.Play("Back");
                }
                else if (value == 3)
                {
                    character_anim.Play("Right");
                }
                else if (value == 4)
                {
                    character_anim.Play("Left");
                }
                // The flag is set before value is checked, so a value outside 1 to 4 still blocks
                // animations for two seconds without playing one.
                StartCoroutine(wait());
            }
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        already_animation_play = false;
    }
    #endregion end of on collision action
}
