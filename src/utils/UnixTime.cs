using System;

namespace utils
{
	// Unix time as the server counts it: the local clock moved by the shift that TimeSync measured.
	public static class UnixTime
	{
		static double _shift;

		public static double Microtime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + _shift;
		}

		public static int Timestamp()
		{
			return (int) Microtime();
		}

		public static void AddShift(double diff)
		{
			_shift += diff;
		}
	}
}
