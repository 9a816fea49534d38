using System.Collections;
using UnityEngine;

/// <summary>
/// A pooled effect: its particles play on activation; it goes back to the pool after duration
/// game seconds.
/// </summary>
public class ExplosionEffect : BaseBehaviour
{
    [SerializeField] private float duration = 1f;
    [SerializeField] private PlayableClip sound = new PlayableClip();

    public void Play(Vector3 position)
    {
        transform.position = position;
        sound.Play();
        StartCoroutine(ReleaseRoutine());
    }

    private IEnumerator ReleaseRoutine()
    {
        yield return new WaitForGameSeconds(duration);
        PoolManager.PushToPool(this);
    }
}
