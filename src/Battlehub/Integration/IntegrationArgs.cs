namespace Battlehub.Integration
{
    /// <summary>
    /// Callback carrying integration arguments.
    /// </summary>
    public delegate void IntegrationHandler(IntegrationArgs args);

    /// <summary>
    /// Arguments of an IntegrationHandler.
    /// </summary>
    public class IntegrationArgs
    {
    }
}
