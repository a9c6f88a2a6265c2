/*
 * Runs a two-stop trip through trigger contacts. Touching a "First_Destination" object makes the
 * gameManger swap in the second destination and hide the passenger, then shows Character half a
 * second later. Touching "Final_Destination" hides Character, removes the second destination and
 * starts the dancing level-complete sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    int counter;

    public gameManger levelcomplete;
    public GameObject Character;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    IEnumerator character_wait()
    {
        yield return new WaitForSeconds(.5f);
        Character.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "First_Destination")
        {
            levelcomplete.Points_active();
            levelcomplete.de_activatePassenger();
            StartCoroutine(character_wait());
            Debug.Log(other.gameObject.name);
           
        }
        if (other.gameObject.tag == "Final_Destination")
        {
            Debug.Log(other.gameObject.name);
            Character.SetActive(false);
            levelcomplete.Destroy_Destination2();
            levelcomplete.Active_Dancing_Character();

        }
    }
}
