namespace RenmeVio.ALBEZO.Timer.Components.AttachedCommandBehavior
{
    /// <summary>
    /// The binding of a command to an element's event that an IExecutionStrategy runs; nothing in
    /// the timer sets one up.
    /// </summary>
    public class CommandBehaviorBinding
    {
    }
}
