/*
 * A flag for taking the divergence from the fit, plus whether that setting is enabled.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface IFittedDivergence : ISupportServerChange
    {
        bool CalculateDivergenceFromFit { get; set; }
        bool SettingEnabled { get; }
    }
}
