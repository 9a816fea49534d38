// Plain stand-in for the Unity engine's API: a video player that prepares an existing file and "plays" it for a time.
using System.IO;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event EventHandler loopPointReached, prepareCompleted;
        public event ErrorEventHandler errorReceived;

        public string url { get; set; }
        public bool isPlaying { get; private set; }

        // Seconds: the file's size in bytes / 1000, at least one second.
        private double length => File.Exists(url) ? System.Math.Max(1.0, new FileInfo(url).Length / 1000.0) : 0;
        private double time;
        private bool isPrepared, preparing;
        private int prepareFrame;

        // Answers on the next frame: prepareCompleted for an existing file, errorReceived for a missing one.
        public void Prepare()
        {
            isPrepared = false;
            preparing = true;
            prepareFrame = Time.frameCount;
        }

        public void Play()
        {
            if (!isPrepared) { Prepare(); isPlaying = true; return; }
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            preparing = false;
            isPrepared = false;
            time = 0;
        }

        private void Update()
        {
            if (preparing && Time.frameCount > prepareFrame)
            {
                preparing = false;
                if (!File.Exists(url))
                {
                    isPlaying = false;
                    errorReceived?.Invoke(this, "no file at " + url);
                    return;
                }
                isPrepared = true;
                prepareCompleted?.Invoke(this);
                return;
            }
            if (!isPlaying || !isPrepared) return;
            time += Time.unscaledDeltaTime;
            if (time < length - 1e-4) return;
            isPlaying = false;
            time = 0;
            loopPointReached?.Invoke(this);
        }
    }
}
