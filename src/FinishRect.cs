/*
 * Finish-line piece that reports its inspector-set coin cost through IFinishLine.
 */
using UnityEngine;

public class FinishRect : MonoBehaviour, IFinishLine
{
    [SerializeField]
    int cost;
    public int ReturnCost()
    {
        return cost;
    }
}
