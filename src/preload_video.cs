using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video ;

/// <summary>
/// Prepares the video with the image hidden, then shows its texture and plays it.
/// </summary>
public class preload_video : MonoBehaviour
{
    public VideoPlayer video;
    public RawImage image;

    void Start()
    {
        StartCoroutine(PlayVideo());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator PlayVideo()
    {
        video.Prepare();
        WaitForSeconds waitTime = new WaitForSeconds(1);

        // Because of the break, this waits at most one second and then goes on whether or not
        // preparation has finished.
        while (!video.isPrepared)
        {
            image.enabled = false;
            yield return waitTime;
            break;
        }

        image.enabled = true;
        // If the video is not prepared yet, the texture assigned here may still be empty.
        image.texture = video.texture;
        video.Play();
    }
}
