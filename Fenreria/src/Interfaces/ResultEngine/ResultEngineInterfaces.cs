namespace Fenreria.Interfaces.ResultEngine
{
    /// <summary>
    /// Names under which the result engine's trunk holds its services.
    /// </summary>
    public enum ResultEngineInterfaces
    {
        CalculationSettingsContainers,
        BeamInfo,
    }
}
