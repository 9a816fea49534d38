/*
 * Plays full-screen videos from streaming assets. Play stores a completion callback, raises
 * onVideoStart, starts preparing the clip and shows the canvas; playback begins once preparation
 * completes. Reaching the end, an error or a click on the canvas all lead to Stop. Subscriptions
 * made in Awake are undone in OnDestroy.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayer : MonoSingletone<VideoPlayer>
{
    [SerializeField]
    private UnityEngine.Video.VideoPlayer unityVideoPlayer;
    [SerializeField]
    private UIVideo videoCanvas;

    private const string VIDEOS_FOLDER = "/Videos/";

    public event Action onVideoEnd;
    public event Action onVideoStart;

    private Action after;

    public void Play(string videoName, Action after = null)
    {
        // Each Play replaces the stored callback, so only the latest one runs.
        this.after = after;
        if (onVideoStart != null)
        {
            onVideoStart();
        }  
          
        // A name such as "intro.mp4" resolves to the streaming assets path followed by
        // "/Videos/intro.mp4".
        unityVideoPlayer.url = Application.streamingAssetsPath + VIDEOS_FOLDER + videoName;
        // Preparation is asynchronous; OnPrepareCompleted starts playback when it finishes.
        unityVideoPlayer.Prepare();
        videoCanvas.Show();                     
    }

    /// <summary>
    /// Reached from a click, the end of the clip or an error; the canvas hides before the end event
    /// and callback run, so a callback may start another video.
    /// </summary>
    public void Stop()
    {
        unityVideoPlayer.Stop();
        videoCanvas.Hide();
        if (onVideoEnd != null)
        {
            onVideoEnd();
        }
        if (after != null)
        {
            after();
        }
    }

    protected override void Awake()
    {
        base.Awake();       
        unityVideoPlayer.loopPointReached += OnVideoEndReached;
        unityVideoPlayer.prepareCompleted += OnPrepareCompleted;
        unityVideoPlayer.errorReceived += OnError;
        videoCanvas.onPointerClick += Stop;        
    }

    private void OnDestroy()
    {
        unityVideoPlayer.loopPointReached -= OnVideoEndReached;
        unityVideoPlayer.prepareCompleted -= OnPrepareCompleted;
        unityVideoPlayer.errorReceived -= OnError;
        videoCanvas.onPointerClick -= Stop;
    }

    private void OnVideoEndReached(UnityEngine.Video.VideoPlayer source)
    {
        Stop();
    }

    private void OnPrepareCompleted(UnityEngine.Video.VideoPlayer source)
    {
        source.Play();        
    }

    private void OnError(UnityEngine.Video.VideoPlayer source, string message)
    {
        Stop();
    }
}
