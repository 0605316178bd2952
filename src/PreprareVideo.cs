using System.Collections;
using System.Collections.Generic;
using UnityEngine.Video;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the in-app video on a RawImage, with a separate AudioSource played from the start
/// alongside it.
/// </summary>
public class PreprareVideo : MonoBehaviour
{
    public RawImage rawimage;
    public VideoPlayer videoPlayer;
    public AudioSource audiosource;
    public void PlayVideo()
    {
        StartCoroutine(PrepareAndPlay());
    }

    IEnumerator PrepareAndPlay()
    {
        // Preparation starts before the one-second wait. The loop adds at most one more second
        // before playback begins, whether or not preparation has finished.
        videoPlayer.Prepare();
        yield return new WaitForSeconds(1);
        while (!videoPlayer.isPrepared)
        {
            yield return new WaitForSeconds(1);
            break;
        }
        rawimage.gameObject.transform.parent.gameObject.SetActive(true);
        rawimage.texture = videoPlayer.texture;
        rawimage.gameObject.SetActive(true);
        videoPlayer.Play();
        // The soundtrack is rewound each time so it starts together with the video.
        audiosource.time = 0;
        audiosource.Play();
    }
    public void stopvideo()
    {
        videoPlayer.Stop();
    }

    /// <summary>
    /// The video and the soundtrack's AudioSource are both moved, so they keep the same offset.
    /// </summary>
    public void Forward5sec()
    {

        videoPlayer.time += 5;
        audiosource.time += 5;
    }
    public void Reverse5sec()
    {
        // Rewinds only when the current time is at least 5 seconds, so it never seeks to a negative
        // time. At 3 seconds, nothing happens.
        if (videoPlayer.time - 5 >= 0)
        {
            videoPlayer.time -= 5;
            audiosource.time -= 5;
        }

    }
}
