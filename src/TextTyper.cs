/*
 * Types the first hint message into msg_text one character at a time and plays typeSound1 once
 * when typing begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour
{
    public AudioClip typeSound1;
    public Text msg_text;
    string message = string.Empty;
    public float letterPause = 0.1f;
    public string[] hint_msg = new string[] { "Find the one Enemy and kill him to get the key of next level and Move forward to the next Level", "Find the one Enemy and kill him to get the key of next level and Move forward to the next Level", "Find the two Enemies and kill him to get the key of next level and Move forward to the next Level", string.Empty };


    void Start()
    {

   

        message = hint_msg[0];

        msg_text.text = string.Empty;
        StartCoroutine(TypeText());
        // Needs an AudioSource on this same object; the clip plays once for the whole message, not
        // once per letter.
        GetComponent<AudioSource>().PlayOneShot(typeSound1, 1f);

        




    }

    IEnumerator TypeText()
    {
        // The first letter appears at once and each later one after letterPause of scaled time, so
        // a 100-character message at 0.1 s takes about 9.9 s.
        foreach (char letter in message.ToCharArray())
        {
            msg_text.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
    }

    

    void Update()
    {
        
      
    }
}
