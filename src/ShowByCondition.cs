/*
 * Each frame makes target active exactly when condition.Satisfied() returns true.
 */
using UnityEngine;

public class ShowByCondition : MonoBehaviour
{
    public Condition condition;
    public GameObject target;

    public void Update()
    {
        target.SetActive(condition.Satisfied());
    }
}
