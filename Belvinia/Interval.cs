/*
 * Duration kept as separate counts of weeks, days, hours, minutes and seconds, with a compact text
 * form that ToString writes and fromString reads. Counts are not normalized, so 90 minutes stays
 * "90m" rather than becoming 1h30m. Both the constructor and fromString refuse an interval whose
 * counts are all zero.
 */
using System;

namespace Belvinia
{
	public class Interval
	{
		private uint weeks;
		private uint days;
		private uint hours;
		private uint minutes;
		private uint seconds;

		public Interval(uint weeks, uint days, uint hours, uint minutes, uint seconds)
		{
			this.weeks = weeks;
			this.days = days;
			this.hours = hours;
			this.minutes = minutes;
			this.seconds = seconds;

			uint interval = weeks + days + hours + minutes + seconds;
			if (interval == 0)
			{
				throw new ArgumentException("Empty interval");
			}
		}

		public uint Weeks { get { return weeks; } }

		public uint Days { get { return days; } }

		public uint Hours { get { return hours; } }

		public uint Minutes { get { return minutes; } }

		public uint Seconds { get { return seconds; } }

		public override string ToString()
		{
			// Always writes all five units, so 1 hour 30 minutes prints as "0w0d1h30m0s", which
			// fromString reads back.
			return string.Format("{0}w{1}d{2}h{3}m{4}s", weeks, days, hours, minutes, seconds);
		}

		/// <summary>
		/// Inits Interval from string
		/// </summary>
		/// <returns>The interval.</returns>
		/// <param name="s">Serialized form of interval, i.e. "2w5d15h1m2s"</param>
		public static Interval fromString(string s)
		{
			uint weeks = 0;
			uint days = 0;
			uint hours = 0;
			uint minutes = 0;
			uint seconds = 0;
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(s))
			{
				throw new ArgumentException("String is null or empty");
			}

			uint n = 0;
			int i = 0;
			while (i < s.Length)
			{
				uint nextShift = 0;
				nextShift = readUint(s, (uint)i, out n);
				// A zero count means there is no digit at position i, as in "h5", or at i=2 of
				// "5hh".
				if (nextShift == 0)
				{
					throw new ArgumentException("Invalid interval format. Problem occured near char: " + i);
				}

				// Catches digits at the very end with no unit letter, such as "5h30".
				if (i + (int)nextShift >= s.Length)
				{
					throw new ArgumentException("Invalid interval format");
				}

				// For "2w5d": i=0 reads 2, 'w' sets weeks and i moves to 2; then 5 and 'd' set
				// days and i reaches the length. Units may come in any order, letters are
				// case-sensitive, and a repeated unit keeps its last value, so "1h2h" gives 2
				// hours.
				switch (s[i + (int)nextShift])
				{
				case 'w':
					weeks = n;
					break;
				case 'd':
					days = n;
					break;
				case 'h':
					hours = n;
					break;
				case 'm':
					minutes = n;
					break;
				case 's':
					seconds = n;
					break;
				default:
					throw new ArgumentException("Invalid interval format");
				}

				i += (int)nextShift + 1;
			}

			uint interval = weeks + days + hours + minutes + seconds;
			if (interval == 0)
			{
				throw new ArgumentException("Empty interval");
			}

			return new Interval(weeks, days, hours, minutes, seconds);
		}

		private static uint readUint(string s, uint startIndex, out uint value)
		{
			uint endIndex = startIndex;
			for (; endIndex < s.Length; ++endIndex)
			{
				if (!Char.IsDigit(s[(int)endIndex]))
				{
					break;
				}
			}

			uint count = endIndex - startIndex;
			// If TryParse fails, for instance on digits too large for a uint, value is 0 while the
			// digit count is still returned.
			uint.TryParse(s.Substring((int)startIndex, (int)count), out value);

			return count;
		}

	}
}
