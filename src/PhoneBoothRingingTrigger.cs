/*
 * Plays the phone booth ringing sound when the player's car or the on-foot character enters this
 * trigger, if Start found a SoundManager object.
 */
using UnityEngine;

public class PhoneBoothRingingTrigger : MonoBehaviour
{
    SoundManager SM;
    void Start()
    {
        if (GameObject.Find("SoundManager") != null)
        {
            SM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerCar" || other.gameObject.name == "ThirdPersonController")
        {
            if (SM != null)
            {
                SM.PlayPhoneBoothRinging();
            }
        }
    }

}
