/*
 * Splits a count of seconds into hours, minutes and seconds, keeps whole totals in each unit, and
 * formats the result as a clock string. The constructor does all the work. The plus and minus
 * operators combine total seconds and pass the sum or difference back through the same
 * constructor, so every part is recomputed instead of combined field by field.
 */
using System;

namespace Converter
{
    public class Time_Format
    {
        private int total_secend;
        private int total_minuts;
        private int total_hours;
        private int hours;
        private int minuts;
        private int secends;

        public int Total_secend { get => total_secend; set => total_secend = value; }
        public int Total_minuts { get => total_minuts; set => total_minuts = value; }
        public int Total_hours { get => total_hours; set => total_hours = value; }
        public int Hours { get => hours; set => hours = value; }
        public int Minuts { get => minuts; set => minuts = value; }
        public int Secends { get => secends; set => secends = value; }
        public Time_Format(double Total_secends)
        {
            // Fractional seconds are cut off toward zero first. For example, 3725.9 becomes 3725,
            // which gives 5 seconds, then 62 minutes left over giving 2 minutes, then 1 hour.
            // Hours are not wrapped at 24.
            int remaining = (int)Total_secends;
            int secends = remaining % 60;
            remaining /= 60;
            int minuts = remaining % 60;
            remaining /= 60;
            int hours = remaining;

            this.hours = hours;
            this.minuts = minuts;
            this.secends = secends;

            this.Total_secend = (int)Total_secends;

            // The totals divide the untruncated input, so 119.9 seconds gives Total_minuts 1.
            this.Total_minuts = (int)(Total_secends / 60.0);

            this.Total_hours = (int)(Total_secends / 3600.0);

        }
        public override string ToString()
        {
            int minut = this.Minuts;
            int secend = this.Secends;
            int hour = this.Hours;

            string minuts;
            if (minut < 10)
                minuts = "0" + minut;
            else
                minuts = minut.ToString();

            string secends;
            if (secend < 10)
                secends = "0" + secend;
            else
                secends = secend.ToString();

            string hours;
            if (hour < 10)
                hours = "0" + hour;
            else
                hours = hour.ToString();
            string ret;


            // Below one hour (3600 seconds) the hours part is left out, so 125 seconds formats as
            // "02:05", while 3600 seconds formats as "01:00:00".
            if (this.Total_secend < 60 * 60)
            {
                ret = minuts + ":" + secends;
            }
            else
            {
                ret = $"{hours}:{minuts}:{secends}";
            }
            return ret;

        }

        public string Get_Secends()
        {
            return Total_secend.ToString() + " Secends";
        }
        public string Get_Minuts()
        {
            return Total_minuts.ToString() + " Minuts";
        }
        public string Get_Hours()
        {
            return Total_hours.ToString() + " Hour";
        }

        public static Time_Format operator -(Time_Format TimeA, Time_Format TimeB)
        {
            // Only the truncated Total_secend values are used, and the difference is negative when
            // TimeB holds more seconds than TimeA.
            int sec = TimeA.Total_secend - TimeB.Total_secend;
            Time_Format time = new Time_Format(sec);
            return time;
        }
        public static Time_Format operator +(Time_Format TimeA, Time_Format TimeB)
        {
            int sec = TimeA.Total_secend + TimeB.Total_secend;
            Time_Format time = new Time_Format(sec);
            return time;
        }
    }

}
