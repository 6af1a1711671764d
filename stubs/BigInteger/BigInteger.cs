// Stand-in for the serializable big-number class the game shipped with (a class, not the
// framework's struct): its arithmetic is handed on to the framework's BigInteger (alias bcl).
// == stays reference equality, so the game's null checks work.
extern alias bcl;
using System;

namespace System.Numerics
{
	[Serializable]
	public class BigInteger : IComparable
	{
		private readonly string digits;

		public BigInteger (string value) : this (bcl::System.Numerics.BigInteger.Parse (value)) { }
		public BigInteger (long value) : this (new bcl::System.Numerics.BigInteger (value)) { }
		private BigInteger (bcl::System.Numerics.BigInteger value) { digits = value.ToString (); }

		private bcl::System.Numerics.BigInteger Value { get { return bcl::System.Numerics.BigInteger.Parse (digits); } }

		public static BigInteger Parse (string value) { return new BigInteger (value); }
		public static ulong ToUInt64 (BigInteger value) { return (ulong)value.Value; }
		public static implicit operator BigInteger (int value) { return new BigInteger (value); }
		public static implicit operator BigInteger (long value) { return new BigInteger (value); }

		public static BigInteger operator + (BigInteger a, BigInteger b) { return new BigInteger (a.Value + b.Value); }
		public static BigInteger operator - (BigInteger a, BigInteger b) { return new BigInteger (a.Value - b.Value); }
		public static BigInteger operator * (BigInteger a, BigInteger b) { return new BigInteger (a.Value * b.Value); }
		public static bool operator < (BigInteger a, BigInteger b) { return a.Value < b.Value; }
		public static bool operator > (BigInteger a, BigInteger b) { return a.Value > b.Value; }
		public static bool operator <= (BigInteger a, BigInteger b) { return a.Value <= b.Value; }
		public static bool operator >= (BigInteger a, BigInteger b) { return a.Value >= b.Value; }

		/// <summary>
		/// A null other throws a NullReferenceException here, whereas the framework's
		/// BigInteger.CompareTo(object) returns 1 for null.
		/// </summary>
		public int CompareTo (object other) { return Value.CompareTo (((BigInteger)other).Value); }
		public override string ToString () { return digits; }
	}
}
