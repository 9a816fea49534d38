/*
 * Custom yield instructions that Unity checks once per frame. They wait for a number of frames,
 * for a number of game seconds, or until a pause ends.
 */
using UnityEngine;

public class WaitForFrames : CustomYieldInstruction
{
    private float frames;

    public WaitForFrames(int frames)
    {
        this.frames = frames;
    }

    public override bool keepWaiting
    {
        get
        {
            // With 2 frames, the checks return true, true, then false, so the coroutine resumes on
            // the third check.
            frames -= 1;
            return frames >= 0f;
        }
    }
}

public class WaitForGameSeconds : CustomYieldInstruction
{
    private float timer;

    public WaitForGameSeconds(float seconds)
    {
        timer = seconds;
    }

    public WaitForGameSeconds()
    {
        timer = 0f;
    }

    public override bool keepWaiting
    {
        get
        {
            // Counts down by game delta time; while that delta stays 0, a timer at 0 keeps waiting
            // because 0 ≥ 0.
            timer -= GameTime.DeltaTime;
            return timer >= 0f;
        }        
    }

    public void Update(float seconds)
    {
        timer = seconds;
    }
}

public class WaitForGameTimeChange : CustomYieldInstruction
{
    public WaitForGameTimeChange()
    {
         
    }

    public override bool keepWaiting
    {
        get
        {
            return GameTime.IsPaused;
        }
    }
}
