/*
 * Immutable description of a lens: a serial number, four optical measurements as doubles, and enum
 * values for wavelength range and material. Equality compares all seven members, with doubles
 * compared through double.Equals, so values must match exactly and NaN equals NaN. The hash
 * combines the same seven members, with the enums cast to int. A persistence surrogate writes
 * every member under a fixed key and rebuilds a lens only when all seven keys are present.
 */
using System;
using MessagePack;
using EvsaLix.Configuration;

namespace EvsaLix.Rasl
{
    [MessagePackObject]
    [PersistenceSurrogate(typeof(LensPersistenceSurrogate))]
    public sealed class Lens : IEquatable<Lens>
    {
        public Lens(SerialNumber serialNumber,
                    double focalLength,
                    double backFocalLength,
                    double calibrationWavelength,
                    double centerThickness,
                    LensWavelengthRange wavelengthRange,
                    LensMaterial material)
        {
            // Only the serial number is checked. The doubles and enums are stored without any
            // range or sign validation.
            SerialNumber = serialNumber ?? throw new ArgumentNullException(nameof(serialNumber));
            FocalLength = focalLength;
            BackFocalLength = backFocalLength;
            CalibrationWavelength = calibrationWavelength;
            CenterThickness = centerThickness;
            WavelengthRange = wavelengthRange;
            Material = material;
        }

        public SerialNumber SerialNumber { get; }
        public double FocalLength { get; }
        public double BackFocalLength { get; }
        public double CalibrationWavelength { get; }
        public double CenterThickness { get; }
        public LensWavelengthRange WavelengthRange { get; }
        public LensMaterial Material { get; }
        
        public bool Equals(Lens other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Each nested test must pass to reach the final material comparison. Any mismatch
            // falls through to the shared false at the end.
            if (Equals(SerialNumber, other.SerialNumber))
            {
                if (FocalLength.Equals(other.FocalLength))
                {
                    if (BackFocalLength.Equals(other.BackFocalLength))
                    {
                        if (CalibrationWavelength.Equals(other.CalibrationWavelength))
                        {
                            if (CenterThickness.Equals(other.CenterThickness) &&
                                WavelengthRange == other.WavelengthRange)
                            {
                                return Material == other.Material;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is Lens lens && Equals(lens);
        }
        
        public override int GetHashCode()
        {
            // The hash uses the same members that Equals compares, so equal lenses always hash
            // alike.
            return HashCode.Combine(SerialNumber,
                                    FocalLength,
                                    BackFocalLength,
                                    CalibrationWavelength,
                                    CenterThickness,
                                    (int)WavelengthRange,
                                    (int)Material);
        }

        public static bool operator ==(Lens left, Lens right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Lens left, Lens right)
        {
            return !Equals(left, right);
        }
    }

    public sealed class LensPersistenceSurrogate : PersistenceSurrogate<Lens>
    {
        protected override Lens CreateFromState(IPersistentStateDictionary state)
        {
            // The && chain stops at the first key that is missing or of the wrong type, and the
            // out values read so far are discarded.
            if (state.TryGetValue("SerialNumber", out SerialNumber serialNumber) &&
                state.TryGetValue("FocalLength", out double focalLength) &&
                state.TryGetValue("BackFocalLength", out double backFocalLength) &&
                state.TryGetValue("CalibrationWavelength", out double calibrationWavelength) &&
                state.TryGetValue("CenterThickness", out double centerThickness) &&
                state.TryGetValue("WavelengthRange", out LensWavelengthRange range) &&
                state.TryGetValue("Material", out LensMaterial material)
            )
            {
                return new Lens(serialNumber,
                                focalLength,
                                backFocalLength,
                                calibrationWavelength,
                                centerThickness,
                                range,
                                material);
            }

            // A partial state yields null instead of a lens with defaults, so callers of the
            // surrogate must expect null.
            return null;
        }

        protected override IPersistentStateDictionary GetState(Lens persistable)
        {
            return new PersistentStateDictionary
            {
                { "SerialNumber", persistable.SerialNumber },
                { "FocalLength", persistable.FocalLength },
                { "BackFocalLength", persistable.BackFocalLength },
                { "CalibrationWavelength", persistable.CalibrationWavelength },
                { "CenterThickness", persistable.CenterThickness },
                { "WavelengthRange", persistable.WavelengthRange },
                { "Material", persistable.Material }
            };
        }
    }
}
