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

        // Checks once a second until preparation has finished, so the texture below is ready.
        while (!video.isPrepared)
        {
            image.enabled = false;
            yield return waitTime;
        }

        image.enabled = true;
        image.texture = video.texture;
        video.Play();
    }
}
