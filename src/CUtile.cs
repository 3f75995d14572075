/*
 * Static helpers for time arithmetic, number formatting and byte reordering. Time splits a
 * millisecond count into hours, minutes and seconds. The Encoding overloads swap each adjacent
 * byte pair, and EncodingAndDecodingInt swaps bytes 0 with 2 and 1 with 3, so applying either one
 * twice gives back the input. The TimeSpan helpers build spans from clock fields, milliseconds or
 * ticks, and clamp negative remaining time to zero.
 */
using System;
using UnityEngine;

public static class CUtile
{
    public class CMyTime
    {
        public int Hour;
        public int Min;
        public int Sec;
    }

    /// <summary>
    /// Example: 3,723,500 ms gives Hour 1. The remaining 123,500 ms gives Min 2 and Sec 3, and the
    /// leftover 500 ms is dropped.
    /// </summary>
    public static CMyTime Time(this long time)
    {
        CMyTime result = new CMyTime();

        int h = 3600000;

        result.Hour = (int)(time / h);

        long t = time % h;

        result.Min = (int)(t / 60000);

        result.Sec = (int)((t % 60000) / 1000);

        return result;
    }

    /// <summary>
    /// The byte mapping is its own inverse, so the same call both encodes and decodes.
    /// </summary>
    public static int EncodingAndDecodingInt( int data )
    {
        var d = BitConverter.GetBytes(data);
        var t = d[3];
        d[3] = d[1];
        d[1] = t;
        t = d[0];
        d[0] = d[2];
        d[2] = t;

        data = BitConverter.ToInt32(d, 0);

        return data;
    }
    
    public static short Encoding(this short data)
    {
        var d = BitConverter.GetBytes(data);

       
        // Steps by two over the even-length array and swaps each pair. On little-endian, a short
        // 0x1234 becomes 0x3412.
        for (int i = 0; i < d.Length; i += 2)
        {
            var t = d[i];
            d[i] = d[i + 1];
            d[i + 1] = t;
        }

        data = BitConverter.ToInt16(d, 0);

        return data;
    }

    public static int Encoding(this int data)
    {
        var d = BitConverter.GetBytes(data);

        for (int i = 0; i < d.Length; i += 2)
        {
            var t = d[i];
            d[i] = d[i + 1];
            d[i + 1] = t;
        }

        data = BitConverter.ToInt32(d, 0);

        return data;
    }

    public static float Encoding(this float data)
    {
        var d = BitConverter.GetBytes(data);

        for (int i = 0; i < d.Length; i += 2)
        {
            var t = d[i];
            d[i] = d[i + 1];
            d[i + 1] = t;
        }

        data = BitConverter.ToSingle(d, 0);

        return data;
    }

    public static long Encoding(this long data)
    {
        var d = BitConverter.GetBytes(data);

        for (int i = 0; i < d.Length; i += 2)
        {
            var t = d[i];
            d[i] = d[i + 1];
            d[i + 1] = t;
        }

        data = BitConverter.ToInt64(d, 0);

        return data;
    }

    public static double Encoding(this double data)
    {
        var d = BitConverter.GetBytes(data);

        for (int i = 0; i < d.Length; i += 2)
        {
            var t = d[i];
            d[i] = d[i + 1];
            d[i + 1] = t;
        }

        data = BitConverter.ToDouble(d, 0);

        return data;
    }

    /// <summary>
    ///  mili goal - mili cur
    /// </summary>
    /// <param name="miliGoal"></param>
    /// <param name="miliCur"></param>
    /// <returns></returns>
    public static TimeSpan TimeByTick(this ulong miliGoal, ulong miliCur)
    {
        // Casting to long before subtracting lets a past goal give a negative value, which returns
        // a zero span instead of wrapping. The difference is in milliseconds.
        long lock_time = (long)miliGoal - (long)miliCur;
        
        if (lock_time < 0)
        {
            return new TimeSpan();
        }

        return TimeSpan.FromMilliseconds(lock_time);
    }

    public static TimeSpan TimeByTicks(this ulong ticksGoal, ulong ticksCur)
    {
        // Uses the same clamping as TimeByTick, but the difference is read as 100-nanosecond
        // TimeSpan ticks.
        long lock_time = (long)ticksGoal - (long)ticksCur;

        if (lock_time < 0)
        {
            return new TimeSpan();
        }

        return new TimeSpan(lock_time);
    }

    /// <summary>
    /// 지금부터 지정한 시각까지 남은 초를 알려준다.
    /// </summary>
    /// <param name="hour"></param>
    /// <param name="min"></param>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static double GetSecondsFromNow(int hour, int min, int sec)
    {
        // The result is negative when that clock time has already passed today. Only the hour,
        // minute and second of now are used, so the date plays no part.
        return new TimeSpan(hour, min, sec).TotalSeconds - new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second).TotalSeconds;
    }

    public static double GetSecond(int hour, int min, int sec)
    {
        return new TimeSpan(hour, min, sec).TotalSeconds;
    }

    public static long GetTickCount(int hour, int min, int sec)
    {
        // Milliseconds times 10,000 equals TimeSpan ticks, so one minute gives 600,000,000.
        return (long)new TimeSpan(hour, min, sec).TotalMilliseconds * 10000;
    }

    public static long GetCurTicks()
    {
        return GetTicksNow(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
    }

    public static long GetTicksNow(int hour, int min, int sec)
    {
        // The day of the month is used as a day count. For example, the 5th at 01:00 gives 5 days
        // and 1 hour of ticks, and the value drops back when a new month starts.
        return new TimeSpan(DateTime.Now.Day, hour, min, sec).Ticks;
    }

    public static long GetTicks( int hour, int min, int sec)
    {
        return new TimeSpan(hour, min, sec).Ticks;
    }

    public static TimeSpan GetTimeSpan(int hour, int min, int sec)
    {
        return new TimeSpan(hour, min, sec);
    }

    public static TimeSpan GetTimeSpanByTick(long tick)
    {
        return new TimeSpan(tick);
    }

    public static TimeSpan GetTimeSpanTick(long milisec)
    {
        // The argument is in milliseconds: 1,000 gives one second.
        return TimeSpan.FromMilliseconds(milisec);
    }
    
    /// <summary>
    /// The n0 format adds the current culture's group separators and no decimals. Under an English
    /// culture, 1234567 gives 1,234,567.
    /// </summary>
    public static string GetCommaNumber<T>(T number)
    {
        return string.Format("{0:n0}", number);
    }

    /// <summary>
    /// Environment.TickCount is an int count of milliseconds since system start, widened here to
    /// long.
    /// </summary>
    public static long GetTickCount()
    {        
        return System.Environment.TickCount;
    }

    public static long GetTickServerCount()
    {
        return CWebCallManager.Instance.GetTickCount();
    }
}
