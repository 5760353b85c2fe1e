/*
 * Wraps an ISO identifier string, with equality based on that string. The nested formatter writes
 * the identifier as a MessagePack string. On reading, nil, a null string and an empty string all
 * give a null reference instead of an instance.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	[MessagePackFormatter(typeof(IsoReferenceMessagePackFormatter))]
	public sealed class IsoReference : IEquatable<IsoReference>
	{
		private sealed class IsoReferenceMessagePackFormatter : IMessagePackFormatter<IsoReference>, IMessagePackFormatter
		{
			public void Serialize(ref MessagePackWriter writer, IsoReference value, MessagePackSerializerOptions options)
			{
				if (value == null)
				{
					writer.WriteNil();
				}
				else
				{
					// A null Identifier is written as nil by MessagePack, so it reads back as a
					// null reference.
					writer.Write(value.Identifier);
				}
			}

			[CanBeNull]
			public IsoReference Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
			{
				if (reader.TryReadNil())
				{
					return null;
				}
				options.Security.DepthStep(ref reader);
				string text = reader.ReadString();
				reader.Depth--;
				// An IsoReference whose identifier is empty does not survive a round trip; it
				// comes back as null.
				if (!string.IsNullOrEmpty(text))
				{
					return new IsoReference(text);
				}
				return null;
			}
		}

		public string Identifier { get; }

		public IsoReference(string isoIdentifier)
		{
			Identifier = isoIdentifier;
		}

		public bool Equals(IsoReference other)
		{
			if (other != null)
			{
				// String == is ordinal and case-sensitive.
				return Identifier == other.Identifier;
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IsoReference);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Identifier);
		}

		public static bool operator ==(IsoReference left, IsoReference right)
		{
			// The default comparer handles null on either side before calling Equals.
			return EqualityComparer<IsoReference>.Default.Equals(left, right);
		}

		public static bool operator !=(IsoReference left, IsoReference right)
		{
			return !(left == right);
		}
	}
}
