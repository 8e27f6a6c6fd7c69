/*
 * Plain holder of three public strings, with no behavior.
 */
using UnityEngine;

public class CallBackInfo
{
    public string type;
    public string param;
    public string msg;
}
