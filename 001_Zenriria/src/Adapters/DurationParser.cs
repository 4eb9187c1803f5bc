/*
 * Turns ISO 8601 style duration text such as "P1DT2H30M" or "-P2W" into a TimeSpan. Anything it
 * cannot parse comes back as a one-hour default.
 */
namespace Zenriria
{
    using System;
    using System.Text.RegularExpressions;

    public class DurationParser
    {
        public TimeSpan Deserialize(string value)
        {
            try
            {
                // The pattern takes an optional sign, then either weeks alone or days with an
                // optional time part; years and months are not accepted. A bare "P" matches with
                // every group empty and gives TimeSpan.Zero.
                Match match = Regex.Match(value, @"^(?<sign>\+|-)?P(((?<week>\d+)W)|(?<main>((?<day>\d+)D)?(?<time>T*((?<hour>\d+)H)?((?<minute>\d+)M)?((?<second>\d+)S)?)?))$");
                int days = 0;
                int hours = 0;
                int minutes = 0;
                int seconds = 0;

                if (match.Success)
                {
                    int sign = 1;
                    // A leading minus is applied to every component, not just the first.
                    if (match.Groups["sign"].Success && match.Groups["sign"].Value == "-")
                    {
                        sign = -1;
                    }

                    if (match.Groups["week"].Success)
                    {
                        // Weeks become days, so "P2W" gives 14 days.
                        days = Convert.ToInt32(match.Groups["week"].Value) * 7;
                    }
                    else if (match.Groups["main"].Success)
                    {
                        if (match.Groups["day"].Success)
                        {
                            days = Convert.ToInt32(match.Groups["day"].Value);
                        }

                        if (match.Groups["time"].Success)
                        {
                            if (match.Groups["hour"].Success)
                            {
                                hours = Convert.ToInt32(match.Groups["hour"].Value);
                            }

                            if (match.Groups["minute"].Success)
                            {
                                minutes = Convert.ToInt32(match.Groups["minute"].Value);
                            }

                            if (match.Groups["second"].Success)
                            {
                                seconds = Convert.ToInt32(match.Groups["second"].Value);
                            }
                        }
                    }

                    // The TimeSpan constructor normalises overflowing parts. For example,
                    // "-PT1H90M" gives (0, -1, -90, 0), which is -2:30:00.
                    return new TimeSpan(days * sign, hours * sign, minutes * sign, seconds * sign);
                }
            }
            catch (Exception)
            {
            }

            // This is reached when there is no match, when the value is null (Regex.Match throws
            // and the exception is caught), or when a number is too large for Convert.ToInt32. The
            // three-argument constructor means 1 hour, 0 minutes, 0 seconds.
            return new TimeSpan(1, 0, 0);
        }
    }
}
