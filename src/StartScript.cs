/*
 * On click, hides the exit object and this one, then shows the slider object.
 */
using UnityEngine;

public class StartScript : MonoBehaviour
{
    public GameObject slider;
    public GameObject exit;
    public void StartOnClick()
    {
        exit.SetActive(false);
        slider.SetActive(true);
        gameObject.SetActive(false);

    }



}
