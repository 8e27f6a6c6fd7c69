/// <summary>
/// Contract for an object that reports an integer cost through ReturnCost.
/// </summary>
public interface IFinishLine
{
    int ReturnCost();
}
