/*
 * Link point on a resource object; LinkPosition turns its local offset into world space.
 */
using System;
using UnityEngine;

[Serializable]
public class ResourcePoint : ILinkable
{
    public Vector3 LocalPosition;
    public ResourceObject resourceObject;

    public Vector3 LinkPosition
    {
        get { return resourceObject.transform.TransformPoint(LocalPosition); }
    }
}
