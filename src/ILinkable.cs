/*
 * Contract for objects that expose a world point where links attach.
 */
using UnityEngine;

public interface ILinkable
{
    Vector3 LinkPosition { get; }
}
