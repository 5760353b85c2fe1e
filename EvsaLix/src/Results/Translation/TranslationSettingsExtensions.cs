namespace EvsaLix.Results.Translation
{
  using System;
  using System.Reactive;

  /// <summary>
  /// Provides extension methods for observing translation settings.
  /// </summary>
  public static class TranslationSettingsExtensions
  {
    /// <summary>
    /// Observes the Energy unit multiplier changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<EnergyUnitQuantifier> ObservePowerEnergyQuantifier(this TranslationSettings translationSettings)
    {
      // Checked before subscribing, so a null target fails at the call rather than later when the
      // observable is subscribed.
      if (translationSettings is null)
      {
        throw new ArgumentNullException(nameof(translationSettings));
      }

      // The add and remove delegates let the observable attach and detach the handler for each
      // subscription. The getter reads the property itself rather than the event args.
      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.PowerEnergyQuantifierChanged += h,
        h => translationSettings.PowerEnergyQuantifierChanged -= h,
        () => translationSettings.PowerEnergyQuantifier);
    }

    /// <summary>
    /// Observes the Energy unit base changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<EnergyUnitBase> ObservePowerEnergyBase(this TranslationSettings translationSettings)
    {
      if (translationSettings is null)
      {
        throw new ArgumentNullException(nameof(translationSettings));
      }

      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.PowerEnergyBaseChanged += h,
        h => translationSettings.PowerEnergyBaseChanged -= h,
        () => translationSettings.PowerEnergyBase);
    }

    /// <summary>
    /// Observes the Beamwidth unit multiplier changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<LengthUnits> ObserveBeamWidthUnits(this TranslationSettings translationSettings)
    {
      if (translationSettings is null)
      {
        throw new ArgumentNullException(nameof(translationSettings));
      }

      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.BeamWidthsUnitsChanged += h,
        h => translationSettings.BeamWidthsUnitsChanged -= h,
        () => translationSettings.BeamWidthUnits);
    }

    /// <summary>
    /// Observes the divergence Angle measurement unit multiplier changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<AngleUnits> ObserveDivergenceAngleUnits(this TranslationSettings translationSettings)
    {
      // Same pattern as the other observers: attach on subscribe, detach on dispose, read the
      // property through the getter.
      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.DivergenceAngleUnitsChanged += h,
        h => translationSettings.DivergenceAngleUnitsChanged -= h,
        () => translationSettings.DivergenceAngleUnits);
    }

    /// <summary>
    /// Observes the distance Length measurement unit multiplier changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<LengthUnits> ObserveDistanceUnits(this TranslationSettings translationSettings)
    {
      if (translationSettings is null)
      {
        throw new ArgumentNullException(nameof(translationSettings));
      }

      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.DistanceUnitsChanged += h,
        h => translationSettings.DistanceUnitsChanged -= h,
        () => translationSettings.DistanceUnits);
    }

    /// <summary>
    /// Observes the power measurement unit multiplier changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<PowerUnits> ObservePowerUnits(this TranslationSettings translationSettings)
    {
      if (translationSettings is null)
      {
        throw new ArgumentNullException(nameof(translationSettings));
      }

      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.PowerUnitsChanged += h,
        h => translationSettings.PowerUnitsChanged -= h,
        () => translationSettings.PowerUnits);
    }

    /// <summary>
    /// Observes the Fluence unit multiplier changed.
    /// </summary>
    /// <param name="translationSettings">The translation settings.</param>
    /// <returns>An observable sequence.</returns>
    public static IObservable<string?> ObserveFluenceUnits(this TranslationSettings translationSettings)
    {
      if (translationSettings is null)
      {
        throw new ArgumentNullException(nameof(translationSettings));
      }

      // The sequence is of string? because fluence units may be null.
      return PropertyChangeObservable.CreateObservable(
        h => translationSettings.FluenceUnitsChanged += h,
        h => translationSettings.FluenceUnitsChanged -= h,
        () => translationSettings.FluenceUnits);
    }
  }
}
