/*
 * Plays the Open, Close or BookPuzzle clip on the assigned Animation, crossfading from whatever
 * clip is playing.
 */
using UnityEngine;

public class Book : MonoBehaviour
{
    public Animation BookAni;

    public void OpenBook()
    {
        BookAni.CrossFade("Open");
    }

    public void CloseBook()
    {
        BookAni.CrossFade("Close");
    }

    public void PuzzleBook()
    {
        BookAni.CrossFade("BookPuzzle");
    }
}
