/*
 * Joins the map on enable and leaves it on disable, checking Game.Instance first since it can be
 * gone by then. Each Update moves toward the point given to MoveTo by speed times the local time
 * scale times the game delta time, facing the direction of travel. Enabling clears any pending
 * move.
 */
using UnityEngine;

/// <summary>
/// A ship on the map while enabled; flies to the destination given to MoveTo, facing it.
/// </summary>
public abstract class BaseSpaceshipBehaviour : SelectableSpaceObject
{
    public float speed;

    private Vector2 destination;
    private bool isMoving;

    protected override void OnEnable()
    {
        base.OnEnable();
        isMoving = false;
        Game.Instance.map.Add(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (Game.Instance != null)
        {
            Game.Instance.map.Remove(this);
        }
    }

    protected virtual void MoveTo(Vector2 position)
    {
        destination = position;
        isMoving = true;
    }

    protected virtual void Update()
    {
        if (!isMoving) return;

        Vector2 position = transform.position;
        var direction = destination - position;
        var step = speed * localTimeScale * GameTime.DeltaTime;
        // Snaps when the target is within one step, so the ship never overshoots. For example,
        // speed 2, scale 1 and delta 0.5 give a step of 1, so a destination 0.8 away is reached at
        // once.
        if (direction.sqrMagnitude <= step * step)
        {
            transform.position = destination;
            isMoving = false;
            return;
        }

        // Past the check above, the distance exceeds a positive step, so LookRotation never gets a
        // zero direction; a zero step, as when game time stands still, leaves the ship untouched.
        if (step > 0f)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
            transform.position = position + direction.normalized * step;
        }
    }
}
