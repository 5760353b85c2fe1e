namespace EvsaLix.Results.Translation
{
  using System;
  using System.Reactive;

  using EvsaLix.Configuration;

  /// <summary>
  /// Provides the measurement unit settings used to translate results.
  /// </summary>
  public abstract class TranslationSettings
  {
    /// <summary>Occurs when the power/energy quantifier changes.</summary>
    public event EventHandler<PropertyChangeEventArgs<EnergyUnitQuantifier>>? PowerEnergyQuantifierChanged;

    /// <summary>Occurs when the power/energy base changes.</summary>
    public event EventHandler<PropertyChangeEventArgs<EnergyUnitBase>>? PowerEnergyBaseChanged;

    /// <summary>Occurs when the beamwith measurement units has changed</summary>
    public event EventHandler<PropertyChangeEventArgs<LengthUnits>>? BeamWidthsUnitsChanged;

    /// <summary>
    /// Occurs when the angle units has changed
    /// </summary>
    public event EventHandler<PropertyChangeEventArgs<AngleUnits>>? DivergenceAngleUnitsChanged;

    /// <summary>
    /// Occurs when the length units has changed
    /// </summary>
    public event EventHandler<PropertyChangeEventArgs<LengthUnits>>? DistanceUnitsChanged;

    /// <summary>
    /// Occurs when the power units has changed
    /// </summary>
    public event EventHandler<PropertyChangeEventArgs<PowerUnits>>? PowerUnitsChanged;

    /// <summary>
    /// Occurs when the fluence units has changed
    /// </summary>
    public event EventHandler<PropertyChangeEventArgs<string>>? FluenceUnitsChanged;

    /// <summary>Occurs when the optical scale multiplier changes.</summary>
    public event EventHandler<PropertyChangeEventArgs<double>>? OpticalScaleMultiplierChanged;

    /// <summary>
    /// Starts at 1 so scaled values stay unchanged until a multiplier is set.
    /// </summary>
    private double _opticalScaleMultiplier = 1;

    /// <summary>
    /// Defaults: beam widths in um, distances in mm, divergence in mrad, power/energy base in
    /// watts.
    /// </summary>
    private LengthUnits _beamWidthUnits = LengthUnits.um;

    private LengthUnits _distanceUnits = LengthUnits.mm;
    private AngleUnits _divergenceAngleUnits = AngleUnits.mrad;
    private EnergyUnitBase _powerEnergyBase = EnergyUnitBase.WATTS;
    /// <summary>
    /// Derived through the same mapping the setters use, so the default power unit is W and stays
    /// paired with the NONE quantifier.
    /// </summary>
    private PowerUnits _powerUnits = EnergyUnitQuantifierToPowerUnit(EnergyUnitQuantifier.NONE);
    /// <summary>
    /// Null until set; fluence units have no default.
    /// </summary>
    private string? _fluenceUnits;
    private EnergyUnitQuantifier _powerEnergyQuantifier;

    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <returns>State that contains the translation settings.</returns>
    public abstract IPersistentStateDictionary GetState();

    /// <summary>Sets the state.</summary>
    /// <param name="nodes">The node collection.</param>
    public abstract void SetState(IPersistentStateDictionary nodes);

    /// <summary>
    /// Gets or sets the optical scale multiplier.
    /// </summary>
    public double OpticalScaleMultiplier
    {
      get => _opticalScaleMultiplier;
      set
      {
        // The gap is below double.Epsilon only when both values are exactly equal, so any real
        // change raises the event. Setting NaN always counts as a change, because the comparison
        // with NaN is false.
        if (Math.Abs(_opticalScaleMultiplier - value) < double.Epsilon)
        {
          return;
        }

        // The field is stored before the event is raised, so handlers that read the property see
        // the new value.
        _opticalScaleMultiplier = value;
        OnOpticalScaleMultiplierChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the power based.
    /// </summary>
    /// <value>The type of the power based.</value>
    public EnergyUnitBase PowerEnergyBase
    {
      get => _powerEnergyBase;
      set
      {
        // Unchanged values return early, so no event is raised and handlers may assign the same
        // value again without looping.
        if (_powerEnergyBase == value)
        {
          return;
        }

        _powerEnergyBase = value;
        OnPowerEnergyBasedChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the fluence units.
    /// </summary>
    /// <value>The type of the fluence units.</value>
    public string? FluenceUnits
    {
      get => _fluenceUnits;
      set
      {
        if (_fluenceUnits == value)
        {
          return;
        }

        _fluenceUnits = value;
        OnFluenceUnitsChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the power prefix.
    /// </summary>
    /// <value>The type of the power prefix.</value>
    public EnergyUnitQuantifier PowerEnergyQuantifier
    {
      get => _powerEnergyQuantifier;
      set
      {
        if (_powerEnergyQuantifier == value)
        {
          return;
        }

        // The field must be stored before PowerUnits is set. PowerUnits sets this property back,
        // and the equality check above stops that call from recursing.
        _powerEnergyQuantifier = value;
        // Keeps PowerUnits consistent with the quantifier. Setting MILLI makes PowerUnits mW, and
        // PowerUnitsChanged fires before PowerEnergyQuantifierChanged.
        PowerUnits = EnergyUnitQuantifierToPowerUnit(value);

        OnPowerEnergyQuantifierChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the beamwidths.
    /// </summary>
    /// <value>The type of the beamwidths.</value>
    public LengthUnits BeamWidthUnits
    {
      get => _beamWidthUnits;
      set
      {
        if (_beamWidthUnits == value)
        {
          return;
        }

        _beamWidthUnits = value;
        OnBeamWidthUnitsChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the Divergence angle
    /// </summary>
    /// <value>The type of the divergence angle.</value>
    public AngleUnits DivergenceAngleUnits
    {
      get => _divergenceAngleUnits;
      set
      {
        if (_divergenceAngleUnits == value)
        {
          return;
        }

        _divergenceAngleUnits = value;
        OnDivergenceAngleUnitsChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the distance
    /// </summary>
    /// <value>The type of the distance.</value>
    public LengthUnits DistanceUnits
    {
      get => _distanceUnits;
      set
      {
        if (_distanceUnits == value)
        {
          return;
        }

        _distanceUnits = value;
        OnDistanceUnitsChanged(value);
      }
    }

    /// <summary>
    /// Gets or sets the type of the power
    /// </summary>
    /// <value>The type of the power.</value>
    public PowerUnits PowerUnits
    {
      get => _powerUnits;
      set
      {
        if (_powerUnits == value)
        {
          return;
        }

        // Stored before the quantifier is synced. When the quantifier setter calls back into this
        // property, the guard above sees an equal value and returns.
        _powerUnits = value;
        // Paired with the quantifier setter, so either property can be set and both stay in step.
        // Setting mW here makes the quantifier MILLI, and PowerEnergyQuantifierChanged fires
        // before PowerUnitsChanged.
        PowerEnergyQuantifier = PowerUnitToEnergyUnitQuantifier(value);
        OnPowerUnitsChanged(value);
      }
    }

    /// <summary>
    /// Raises the BeamWidthsUnitsChanged event which is fired when the display changes the units for beamwidths
    /// </summary>
    /// <param name="value">New measurement unit type</param>
    protected virtual void OnBeamWidthUnitsChanged(LengthUnits value)
    {
      BeamWidthsUnitsChanged?.Invoke(this, new PropertyChangeEventArgs<LengthUnits>(value));
    }

    /// <summary>
    /// Maps a quantifier to the matching watt unit. Any quantifier not listed, NONE included, falls
    /// back to W.
    /// </summary>
    private static PowerUnits EnergyUnitQuantifierToPowerUnit(EnergyUnitQuantifier peQuantifier)
    {
      switch (peQuantifier)
      {
        case EnergyUnitQuantifier.MEGA:
          return PowerUnits.MW;

        case EnergyUnitQuantifier.KILO:
          return PowerUnits.kW;

        case EnergyUnitQuantifier.MICRO:
          return PowerUnits.uW;

        case EnergyUnitQuantifier.MILLI:
          return PowerUnits.mW;

        case EnergyUnitQuantifier.NANO:
          return PowerUnits.nW;

        case EnergyUnitQuantifier.PICO:
          return PowerUnits.pW;

        default:
          return PowerUnits.W;
      }
    }

    /// <summary>
    /// Inverse of EnergyUnitQuantifierToPowerUnit. Any unit not listed, W included, maps to NONE,
    /// so the two mappings round-trip.
    /// </summary>
    private static EnergyUnitQuantifier PowerUnitToEnergyUnitQuantifier(PowerUnits value)
    {
      switch (value)
      {
        case PowerUnits.MW:
          return EnergyUnitQuantifier.MEGA;

        case PowerUnits.kW:
          return EnergyUnitQuantifier.KILO;

        case PowerUnits.uW:
          return EnergyUnitQuantifier.MICRO;

        case PowerUnits.mW:
          return EnergyUnitQuantifier.MILLI;

        case PowerUnits.nW:
          return EnergyUnitQuantifier.NANO;

        case PowerUnits.pW:
          return EnergyUnitQuantifier.PICO;

        default:
          return EnergyUnitQuantifier.NONE;
      }
    }

    /// <summary>Raises the <see cref="OpticalScaleMultiplierChanged" /> event.</summary>
    /// <param name="value">The optical scale multiplier.</param>
    protected virtual void OnOpticalScaleMultiplierChanged(double value)
    {
      OpticalScaleMultiplierChanged?.Invoke(this, new PropertyChangeEventArgs<double>(value));
    }

    /// <summary>
    /// Raises the PowerEnergyBaseChanged event which is fired when the display changes the power based
    /// </summary>
    /// <param name="value">New power based type</param>
    protected virtual void OnPowerEnergyBasedChanged(EnergyUnitBase value)
    {
      PowerEnergyBaseChanged?.Invoke(this, new PropertyChangeEventArgs<EnergyUnitBase>(value));
    }

    /// <summary>
    /// Raises the PowerEnergyQuantifierChanged event which is fired when the display changes the power prefix
    /// </summary>
    /// <param name="value">New power prefix type</param>
    protected virtual void OnPowerEnergyQuantifierChanged(EnergyUnitQuantifier value)
    {
      PowerEnergyQuantifierChanged?.Invoke(this, new PropertyChangeEventArgs<EnergyUnitQuantifier>(value));
    }

    /// <summary>
    /// Raises the DivergenceAngleUnitsChanged event which is fired when the display changes the units for divergence angles
    /// </summary>
    /// <param name="value">New measurement unit type</param>
    protected virtual void OnDivergenceAngleUnitsChanged(AngleUnits value)
    {
      DivergenceAngleUnitsChanged?.Invoke(this, new PropertyChangeEventArgs<AngleUnits>(value));
    }

    /// <summary>
    /// Raises the DistanceUnitsChanged event which is fired when the display changes the units for distances
    /// </summary>
    /// <param name="value">New measurement unit type</param>
    protected virtual void OnDistanceUnitsChanged(LengthUnits value)
    {
      DistanceUnitsChanged?.Invoke(this, new PropertyChangeEventArgs<LengthUnits>(value));
    }

    /// <summary>
    /// Raises the PowerUnitsChanged event which is fired when the display changes the units for Power
    /// </summary>
    /// <param name="value">New measurement unit type</param>
    protected virtual void OnPowerUnitsChanged(PowerUnits value)
    {
      PowerUnitsChanged?.Invoke(this, new PropertyChangeEventArgs<PowerUnits>(value));
    }

    /// <summary>
    /// Raises the FluenceUnitsChanged event which is fired when the display changes the fluence units
    /// </summary>
    /// <param name="value">New measurement unit type</param>
    protected virtual void OnFluenceUnitsChanged(string? value)
    {
      FluenceUnitsChanged?.Invoke(this, new PropertyChangeEventArgs<string>(value));
    }
  }
}
