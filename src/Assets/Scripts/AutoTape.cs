/*
 * Types out the TextMesh's own text one character at a time: Start stores and clears it,
 * optionally plays a clip once, then the TypeText coroutine appends letters.
 */
using UnityEngine;
using System.Collections;

public class AutoTape : MonoBehaviour {
    public AudioClip sound;
    public AudioClip soundClics;
    string message;
    public float letterPause = 0.2f;

    void Start () {
    	if (sound) {
    		audio.PlayOneShot(sound);
    	}
        message = GetComponent<TextMesh>().text;
        GetComponent<TextMesh>().text = string.Empty;

        StartCoroutine(TypeText());
    }

    IEnumerator TypeText() {
        foreach (char letter in message.ToCharArray()) {
            GetComponent<TextMesh>().text += letter;

            // Each letter waits one frame and then letterPause seconds.
            yield return 0;
            yield return new WaitForSeconds (letterPause);
        }
    }
}
