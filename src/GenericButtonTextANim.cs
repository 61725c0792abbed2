/*
 * When a Player-tagged collider first enters the trigger, both buttons' animations play and the
 * text object shows for three seconds, then all stop; the dummyPosition objects and Captain Robot
 * are excluded.
 */
using System.Collections;
using UnityEngine;

public class GenericButtonTextANim : MonoBehaviour
{
    public GameObject TextConversion, RobotButton1, RobotButton2;
    public bool Once;

    private void OnTriggerEnter(Collider other)
    {
        if ((other.CompareTag("Player")) && (!Once) && (other.gameObject.name != "dummyPosition") &&
            (other.gameObject.name != "dummyPosition1") && (other.gameObject.name != "dummyPosition2") &&
            (other.gameObject.name != "Captain Robot"))
        {
            // Set before the coroutine starts so later entries are ignored; nothing here resets
            // it.
            Once = true;
            StartCoroutine(ButtonAnimHandler());
        }
    }

    public IEnumerator ButtonAnimHandler()
    {
        RobotButton1.GetComponent<Animation>().Play();
        RobotButton2.GetComponent<Animation>().Play();
        TextConversion.SetActive(true);
        // Scaled time, so Time.timeScale stretches this delay.
        yield return new WaitForSeconds(3);
        RobotButton1.GetComponent<Animation>().Stop();
        RobotButton2.GetComponent<Animation>().Stop();
        TextConversion.SetActive(false);
    }
}
