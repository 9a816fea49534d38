/*
 * Base for components that report whether some condition holds right now.
 */
using UnityEngine;

public abstract class Condition : MonoBehaviour
{
    public abstract bool Satisfied();
}
