/*
 * Holds a model name, DLL name and serial number that are fixed at construction. Equality compares
 * all three strings by value, and the hash code matches that equality. DisplayName joins the model
 * and serial for display. Manual supplies the manual entry.
 */
using System;
using System.Text;
using M2.Interfaces.TableControl;

namespace M2.Shared
{
    public class TInfo : ITInfo, IEquatable<TInfo>
    {
        /// <summary>
        /// Uses empty strings instead of nulls, so DisplayName returns " #".
        /// </summary>
        public TInfo()
        {
            ModelName = "";
            DLLname = "";
            SerialNumber = "";
        }

        /// <summary>
        /// Stores the arguments as given, nulls included; Equals and GetHashCode both handle null
        /// fields.
        /// </summary>
        public TInfo(string modelName, string dllName, string serialNumber)
        {
            ModelName = modelName;
            DLLname = dllName;
            SerialNumber = serialNumber;
        }

        public string ModelName { get; }
        public string DLLname { get; }
        public string SerialNumber { get; }

        /// <summary>
        /// Example: Manual gives "Manual #0"; DLLname is left out.
        /// </summary>
        public string DisplayName()
        {
            StringBuilder ret = new StringBuilder();
            ret.Append(ModelName);
            ret.Append(" #" + SerialNumber);
            return ret.ToString();
        }

        public bool Equals(TInfo other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Ordinal, case-sensitive comparison of all three fields; two nulls count as equal.
            return string.Equals(ModelName, other.ModelName) && string.Equals(DLLname, other.DLLname) && string.Equals(SerialNumber, other.SerialNumber);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so an instance of a subclass never equals a TInfo.
            if (obj.GetType() != GetType()) return false;
            return Equals((TInfo)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (ModelName != null ? ModelName.GetHashCode() : 0);
                // Multiplies the running hash by 397 and XORs in the next field, with a null field
                // adding 0, so equal fields give equal hashes.
                hashCode = (hashCode*397) ^ (DLLname != null ? DLLname.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(TInfo left, TInfo right)
        {
            // The static object.Equals handles nulls before calling the override, so two nulls are
            // equal and a single null is not.
            return Equals(left, right);
        }

        public static bool operator !=(TInfo left, TInfo right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Builds a new instance on every get, so compare with == or Equals, not by reference.
        /// </summary>
        public static ITInfo Manual
        {
            get
            {
                return new TInfo("Manual", "M2.Table.Manual.dll", "0");
            }
        }
    }
}
