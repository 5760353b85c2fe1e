/*
 * Value type for a non-negative wavelength, with value equality and implicit conversions from
 * double and int and back to double.
 */
using System;

namespace M2.Interfaces.ResultEngine
{
	public struct Wavelength : IEquatable<Wavelength>
	{
		/// <summary>
		/// Uses double.Equals, so two NaN values compare equal here, unlike == on raw doubles.
		/// </summary>
		public bool Equals(Wavelength other)
		{
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj)
		{
			if(obj == null) { return false;}
			return obj is Wavelength && Equals((Wavelength) obj);
		}

	    public override int GetHashCode()
	    {
	        return Value.GetHashCode();
	    }

	    public static bool operator ==(Wavelength left, Wavelength right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Wavelength left, Wavelength right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// The conversion runs the constructor, so assigning a negative double such as -1.0 throws
		/// ArgumentException.
		/// </summary>
		public static implicit operator Wavelength(double wavelength)
		{
			return new Wavelength(wavelength);
		}

		public static implicit operator Wavelength(int wavelength)
		{
		    return new Wavelength(wavelength);
		}

		public static implicit operator double(Wavelength wavelength)
		{
			return wavelength.Value;
		}

		public Wavelength(double wavelength)
		{
			// NaN passes this check, because NaN < 0 is false; default(Wavelength) skips the
			// constructor and holds 0.
			if(wavelength < 0)
			{
				throw new ArgumentException(@"The wavelength cannot be less than zero.", nameof(wavelength));
			}
			Value = wavelength;
		}

		public double Value { get; }
	}
}
