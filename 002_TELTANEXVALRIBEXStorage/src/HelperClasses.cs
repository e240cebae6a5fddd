using System;

namespace TELTANEX.VALRIBEX.Storage
{
	#region String Helper Classes
	/// <summary>
	/// StringData is used to hold/cache unit strings in a list, so that things
	/// like "CEL" don't have to be cleaned all the time.
	/// </summary>
	public class StringData
	{
		public string UnitString;
		public string Label;

		public StringData(string unitString, string label)
		{
			this.UnitString = unitString;
			this.Label = label;
		}
	}
	#endregion

	#region PowerSets
	/// <summary>
	/// PowerSets are used to hold both a symbol (I.E. "k" for 10^3) and an
	/// exponent (10^3), since both are useful when trying to figure out unit conversions.
	/// </summary>
	public class PowerSet
	{
		public double Power;
		public char Symbol;

		public PowerSet(double p, char s)
		{
			this.Power = p;
			this.Symbol = s;
		}

		public double Pow()
		{
			return Math.Pow(10.0, this.Power);
		}
	}
	#endregion
}
