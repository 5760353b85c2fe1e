/*
 * Predicts an attenuation value from the current attenuation and a percent of range.
 */
namespace M2.Interfaces.ResultEngine
{
    public interface IAttenuationPredictor
    {
        double Prediction (double currentAttenuation, double percentOfRange);
    }
}
