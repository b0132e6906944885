/*
 * Computes when a channel should next collect a reading. It aligns a base time down to a boundary
 * of the channel's interval, given in milliseconds, and moves the result one interval ahead when
 * that boundary is not after the current time. The single-argument overload passes "now plus five
 * seconds" as the base. Intervals of a day or more truncate to midnight and add the interval in
 * days.
 */
using DraraLix.DataLayer.DataClasses;
using System;

namespace DraraLix.Service.Helpers
{
	internal static class Calculate
	{
		internal static DateTime NextCollectTime(Channel channel)
		{
			var localTimeNow = DateTime.Now.ToLocalTime();
			var @base = localTimeNow.AddSeconds(5);
			return NextCollectTime(channel, @base);
		}

		internal static DateTime NextCollectTime(Channel channel, DateTime basedOnDateTime)
		{
			DateTime nextcollectTime = default(DateTime);
			double interval_t1 = default(double);
			double round_t1 = default(double);
			double interval_t2 = default(double);
			double round_t2 = default(double);
			double interval_t3 = default(double);
			double round_t3 = default(double);
			double interval_t4 = default(double);
            DateTime localTimeNow = DateTime.Now.ToLocalTime();
			nextcollectTime = localTimeNow.AddMilliseconds(-10);
			// Sub-minute intervals floor the base second to a multiple of the interval. For 15000
			// ms with a base of 10:00:37.400, (int)(37/15)*15 = 30, which gives 10:00:30.000.
			if (channel.Interval < 60000) {
				// if the time interval is in seconds....
				interval_t1 = channel.Interval / 1000d;
				round_t1 = ((int)(basedOnDateTime.Second / interval_t1)) * interval_t1;
				nextcollectTime = basedOnDateTime.AddMilliseconds(basedOnDateTime.Millisecond * -1).AddSeconds(basedOnDateTime.Second * -1).AddSeconds(round_t1);
			} else if (channel.Interval < 3600000) {
				// if the time interval is set for minutes...
				interval_t2 = channel.Interval / 1000d / 60d;
				// The same flooring is applied to the minute. For 300000 ms (5 minutes) at 10:23,
				// the result is 10:20:00.
				round_t2 = ((int)(basedOnDateTime.Minute / interval_t2)) * interval_t2;
				nextcollectTime = basedOnDateTime.AddMilliseconds(basedOnDateTime.Millisecond * -1).AddSeconds(basedOnDateTime.Second * -1).AddMinutes(basedOnDateTime.Minute * -1).AddMinutes(round_t2);
			} else if (channel.Interval < 86400000) {
				// if the interval is hours....
				interval_t3 = channel.Interval / 1000d / 60d / 60d;
				round_t3 = ((int)(basedOnDateTime.Hour / interval_t3)) * interval_t3;
				nextcollectTime = basedOnDateTime.AddMilliseconds(basedOnDateTime.Millisecond * -1).AddSeconds(basedOnDateTime.Second * -1).AddMinutes(basedOnDateTime.Minute * -1).AddHours(basedOnDateTime.Hour * -1).AddHours(round_t3);
			} else if (channel.Interval >= 86400000) {
                // if the interval is days....
                interval_t4 = channel.Interval / 1000d / 60d / 60d / 24d;
				// this will always round to midnight...
				nextcollectTime = basedOnDateTime.AddMilliseconds(basedOnDateTime.Millisecond * -1).AddSeconds(basedOnDateTime.Second * -1).AddMinutes(basedOnDateTime.Minute * -1).AddHours(basedOnDateTime.Hour * -1).AddDays(interval_t4);
			}
            // A boundary that is not after the current time moves forward by one interval plus 10
            // ms. The 10:00:30.000 example, checked at 10:00:32.400, returns 10:00:45.010; only
            // one interval is ever added.
            return nextcollectTime > DateTime.Now ? nextcollectTime : nextcollectTime.AddMilliseconds(channel.Interval + 10);
		}

	}


}
