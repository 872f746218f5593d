// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: an int kept in memory XOR-ed with a
// random key of its own, turning back into a plain int (and from one) implicitly. protobuf-net
// writes it as the plain int (its surrogate), as a bean's int field.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[ProtoBuf.ProtoContract(Surrogate = typeof(int))]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		private static readonly Random keySource = new Random();

		// A default ObscuredInt has key 0 and hidden value 0, so it reads as 0.
		private int currentCryptoKey;
		private int hiddenValue;

		private ObscuredInt(int value)
		{
			lock (keySource)
			{
				currentCryptoKey = keySource.Next(1, int.MaxValue);
			}
			hiddenValue = value ^ currentCryptoKey;
		}

		private int InternalDecrypt()
		{
			return hiddenValue ^ currentCryptoKey;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.InternalDecrypt();
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredInt)
				return Equals((ObscuredInt)obj);
			if (obj is int)
				return InternalDecrypt() == (int)obj;
			return false;
		}

		public bool Equals(ObscuredInt obj)
		{
			return InternalDecrypt() == obj.InternalDecrypt();
		}

		public override int GetHashCode()
		{
			return InternalDecrypt().GetHashCode();
		}

		public override string ToString()
		{
			return InternalDecrypt().ToString();
		}
	}
}
