/*
 * Holds shared physical constants, a table of power-of-ten symbols and a unit conversion table
 * that the static constructor fills once. Each unit first gets a factor of 1.0 to itself. After
 * that, display names and collapse settings are set and cross-unit factors are added, with
 * Fahrenheit and Celsius given as expression strings in fVal.
 */
using System;

namespace TELTANEX.VALRIBEX.Storage
{
	//SvConstants contains a bunch of commonly used constants, as well as a conversion matrix.
	public class SvConstants
	{
		public const double SoundFeetPerSecond = 1127.5;
		public const double SoundMetersPerSecond = 343.662;
		public const double FeetPerMeter = 3.2808399;
		public const double MetersPerFoot = .3048;

		/// <summary>
		/// Ordered from the largest exponent to the smallest, and Pow on the 'k' entry gives 10^3 =
		/// 1000.
		/// </summary>
		public static PowerSet[] PowerSets = new PowerSet[]
		{
			new PowerSet(12, 'T'),
			new PowerSet(9, 'G'),
            new PowerSet(6, 'M'),
            new PowerSet(3, 'k'),
            new PowerSet(-2, '\0'),
            new PowerSet(-3, 'm'),
            new PowerSet(-6, 'u'),
            new PowerSet(-9, 'n'),
            new PowerSet(-12, 'p'),
		};

		public static UnitConversionCollection Conversions = new UnitConversionCollection();

		static SvConstants()
		{
			//make all self-conversions 1;
			foreach(eSvUnits unit in Enum.GetValues(typeof(eSvUnits))){
				Conversions.Add(unit, unit, 1.0);
			}

			Conversions[eSvUnits.dBO].Name = "dB/O";
			Conversions[eSvUnits.dBs].Name = "dB/s";

			Conversions[eSvUnits.ft].Collapsible = eCollapseType.None;
			Conversions[eSvUnits.s].Collapsible = eCollapseType.DnOnly;

			Conversions.Add(eSvUnits.ft, eSvUnits.m, SvConstants.MetersPerFoot);
			// This factor is 1/SoundFeetPerSecond = 1/1127.5, and the ft-to-Hz factor below is
			// 1000 times it.
			Conversions.Add(eSvUnits.ft, eSvUnits.s, 8.869179600886918e-4);
			Conversions.Add(eSvUnits.ft, eSvUnits.Hz, 0.8869179600886918);

			Conversions.Add(eSvUnits.m, eSvUnits.ft, SvConstants.FeetPerMeter);
			// Likewise 1/SoundMetersPerSecond = 1/343.662, and the Hz factor is 1000 times it.
			Conversions.Add(eSvUnits.m, eSvUnits.s, 2.9098358270626366e-3);
			Conversions.Add(eSvUnits.m, eSvUnits.Hz, 2.9098358270626368);

			Conversions.Add(eSvUnits.s, eSvUnits.ft, SvConstants.SoundFeetPerSecond);
			Conversions.Add(eSvUnits.s, eSvUnits.m, SvConstants.SoundMetersPerSecond);
			Conversions.Add(eSvUnits.s, eSvUnits.Hz, 1000.0);

			// The Hz entries are the seconds entries divided by 1000, for example 1127.5/1000 =
			// 1.1275.
			Conversions.Add(eSvUnits.Hz, eSvUnits.ft, 1.1275);
			Conversions.Add(eSvUnits.Hz, eSvUnits.m, .343662);
			Conversions.Add(eSvUnits.Hz, eSvUnits.s, .001);

			// For fVal = 212 this gives (212 - 32) * 5/9 = 100, and the reverse expression maps
			// 100 back to 212.
			Conversions.Add(eSvUnits.F, eSvUnits.C, "(fVal - 32.0) * 5.0/9.0");
			Conversions[eSvUnits.C].Name = "CEL";

			Conversions.Add(eSvUnits.C, eSvUnits.F, "fVal * 9.0/5.0 + 32.0");
		}
	}
}
