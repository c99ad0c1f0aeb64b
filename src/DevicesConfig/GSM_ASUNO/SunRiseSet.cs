/*
 * Computes sunrise, sunset and twilight times for one date at a given latitude, longitude and time
 * zone. Calc converts local noon to a day number through MJdata and UniversalTime_MD. It then gets
 * a sidereal angle and the sun's right ascension and declination for that day and the next via
 * SunPoz and Angles_from_Vector. SunRiseCalc scans the day for altitude crossings, and Calc turns
 * the resulting hours into DateTime properties. The helpers pass values through shared scratch
 * fields that several of them overwrite, so they must run in the order Calc calls them.
 */
using System;

namespace DevicesConfig.GSM_ASUNO{
    class SunRiseSet{
        /// <summary>
        /// Multiplying degrees by dr gives radians for Math.Sin and Math.Cos, and dividing a
        /// Math.Acos or Math.Atan2 result by it gives degrees back.
        /// </summary>
        private const double dr = 0.017453292516666667;
        private        double Var0; 
        private        double var1; 
        private        double Var2; 
        private        double Var3; 
        private        double var4; 
        private        double Var5; 
        private        int VarB1; 
        private        int VarB2; 
        private        int dTime; 
        private        double T0; 
        private        double VarD1; 
        private        double  VarD2; 
        private        float TimeM; 
        private        float Latitude; 
        private        float Longitude; 
        private        int Year; 
        private        byte Watch; 
        private        byte Mon; 
        private        byte Day; 
        private        byte Hour; 
        private        byte Mins; 
        private        byte DecretTime; 
        private        double TimeRise; 
        private        double TimeSet; 
        private        double MD; 
        private        double SideralTime; 
        private        double BeginSum; //Сумерки начало
        private        double EndSum; //Сумерки конец
        private        int TimeRise_h; 
        private        int TimeRise_m; 
        private        int TimeSet_h; 
        private        int TimeSet_m; 
        private        int BeginSum_h;
        private        int BeginSum_m;
        private        int EndSum_h;
        private        int EndSum_m;
        public         DateTime SunRise { get; private set; }
        public         DateTime SunSet { get; private set; }
        public DateTime TwilightBegin { get; private set; }
        public DateTime TwilightEnd { get; private set; }
        /// <summary>
        /// Altitude in degrees that defines twilight; the constructor replaces it with
        /// twilightCorner.
        /// </summary>
        private sbyte SumH = -6;
        /// <summary>
        /// Index 0 holds the sun's position for the computed day and index 1 for the next day, for
        /// interpolation in SunRiseCalc.
        /// </summary>
        private double[] RaSun = new double[2];
        private double[] DecSun = new double[2];

        public SunRiseSet(float latitude, float longitude, byte zone, sbyte twilightCorner){
            Latitude = latitude;
            Longitude = longitude;
            Watch = zone;
            DecretTime = 0;
            SumH = twilightCorner;
        }

        /// <summary>
        /// Rounds toward zero: 2.7 → 2 and -2.7 → -2.
        /// </summary>
        private int Trunc(double x){
            if (x >= 0){
                x = (float)Math.Floor(x);
            }
            else{
                x = (float)Math.Ceiling(x);
            }
            return (int)x;
        }

        /// <summary>
        /// Splits fractional hours into the Hour and Mins fields, e.g. 5.25 → Hour 5, Mins 15; var1
        /// is overwritten as scratch.
        /// </summary>
        private void Hour_hm(double TT){
            Hour = (byte)Trunc(TT);
            var1 = (TT - Hour) * 60;
            Mins = (byte)(Trunc((float)var1));
        }

        /// <summary>
        /// Wraps by at most one day, e.g. 25.5 → 1.5 and -3 → 21, so only inputs in [-24, 48) land
        /// in [0, 24).
        /// </summary>
        private double Time24(double TT){
            if (TT >= 24){
                return TT - 24;
            }
            if (TT < 0){
                return TT + 24;
            }
            return TT;
        }

        /// <summary>
        /// January and February count as months 13 and 14 of the previous year. Leap days come from
        /// the integer divisions by 4, 100 and 400, and the Trunc term gives the days of preceding
        /// months (122 for month 3). UT adds the time of day as a fraction of a day.
        /// </summary>
        private double MJdata(int Year1, byte Mon1, byte Day1, double UT){
            if (Mon1 <= 2){
                Mon1 += 12;
                Year1--;
            }
            VarD2 = Year1 / 400 - Year1 / 100 + (Year1 / 4);
            VarD1 = 365L * Year1 - 679004L;
            return VarD1 + VarD2 + Trunc(306001.0 * (Mon1 + 1.0) / 10000.0) + Day1 + UT / 24;
        }

        /// <summary>
        /// For 31 March and 31 October it takes the distance from the fixed reference day plus one,
        /// reduces it mod 7 (the +0.5 rounds the fraction) and subtracts that from 31. This steps
        /// back to a date on a fixed weekday relative to the reference day, stored in VarB1 for
        /// March and VarB2 for October.
        /// </summary>
        private void CorrectionDay(){
            Var3 = MJdata(2009, 1, 5, 0);
            var4 = MJdata(Year, 3, 31, 0);
            Var5 = Math.Abs(var4 - Var3 + 1);
            int VarP = Trunc((float)((Var5 / 7 - Trunc(Var5 / 7)) * 7 + 0.5));
            if (var4 - Var3 < 0){
                VarP = 7 - VarP;
            }
            VarB1 = 31 - VarP;

            var4 = MJdata(Year, 10, 31, 0);
            Var5 = Math.Abs(var4 - Var3 + 1);
            VarP = Trunc((float)((Var5 / 7 - Trunc(Var5 / 7)) * 7 + 0.5));
            if (var4 - Var3 < 0){
                VarP = 7 - VarP;
            }
            VarB2 = 31 - VarP;
        }

        /// <summary>
        /// dTime starts as the negated zone, turning local time into universal time. If local noon
        /// falls after 2:00 on the March day and before 3:00 on the October day, both shifted by
        /// dTime, dTime loses one more hour. Example: zone 2 gives dTime -2, so noon maps to day
        /// plus 10/24, or 9/24 in that period. dTime stays set for SunRiseCalc.
        /// </summary>
        private double UniversalTime_MD(){
            Var0 = MJdata(Year, Mon, Day, 0);
            dTime = -Watch - DecretTime;
            var1 = Var0 + (TimeM + dTime) / 24;
            CorrectionDay();
            Var3 = Time24(2 + dTime);
            var4 = MJdata(Year, 3, (byte)VarB1, 0) + Var3 / 24;
            Var3 = Time24(3 + dTime);
            Var5 = MJdata(Year, 10, (byte)VarB2, 0) + Var3 / 24;
            if (var1 > var4 && var1 < Var5){
                dTime--;
            }
            return Var0 + (TimeM + dTime) / 24;
        }

        private void SunRiseCalc(){
            double f = Latitude * dr;
            double del = DecSun[0] * dr;
            // -1 marks an event as absent; the loop and the conversion after it skip any value
            // holding it.
            if (DecSun[0] >= 90 - Latitude - 0.85){
                TimeRise = -1;
                BeginSum = -1;
            }
            if (DecSun[0] <= -90 + Latitude - 0.85){
                TimeRise = -1;
                TimeRise = -1;
            }
            if (DecSun[0] >= 90 - Latitude - 0.85 + SumH){
                BeginSum = -1;
                EndSum = -1;
            }
            // Right ascension and declination change per hour, interpolated linearly between today
            // and tomorrow. At the March equinox tomorrow's right ascension wraps past 360 to 0.
            if (RaSun[1] < RaSun[0]) RaSun[1] += 360;
            var1 = (RaSun[1] - RaSun[0]) / 24;
            Var2 = (DecSun[1] - DecSun[0]) / 24;
            Var3 = SideralTime - RaSun[0];
            // Sine of altitude from latitude, declination and hour angle; hs, in degrees, seeds
            // the previous-altitude value, so step 0 never registers a crossing.
            var4 = Math.Sin(f) * Math.Sin(del) + Math.Cos(f) * Math.Cos(del) * Math.Cos(Var3 * dr);
            double ds, es;
            double hs = 90 - Math.Acos(var4) / dr;
            // VarB1, last used by CorrectionDay, becomes the steps per hour; i runs 0–96, a
            // quarter hour apart, covering 24 hours.
            VarB1 = 4;
            for (int i = 0; i < 23 * VarB1 + VarB1 + 1; i++){
                Var3 = hs;
                ds = RaSun[0] + i * var1 / VarB1;
                es = DecSun[0] + i * Var2 / VarB1;
                Var5 = SideralTime + i * 15 * 1.002738 / VarB1;
                var4 = Math.Sin(f) * Math.Sin(es * dr) + Math.Cos(f) * Math.Cos(es * dr) * Math.Cos((Var5 - ds) * dr);
                hs = 90 - Math.Acos(var4) / dr;
                var H0 = hs + 0.85;
                // A change from negative to positive altitude is a rise and the reverse a set,
                // interpolated back from step i by (hs + 0.85)/(hs − previous) of a step. The set
                // updates only while the rise is not -1, and a later crossing overwrites an
                // earlier one.
                if (TimeRise != -1 && Var3 < 0 && hs > 0){
                    TimeRise = i * 1.0 / VarB1 - H0 / (hs - Var3) / VarB1;
                }
                if (TimeRise != -1 && Var3 > 0 && hs < 0){
                    TimeSet = i * 1.0 / VarB1 - H0 / (hs - Var3) / VarB1;
                }
                // Twilight interpolates linearly to SumH. Example: previous -7, current -5, SumH
                // -6 at i = 20 gives 5 + (-1)/2/4 = 4.875 hours.
                if (BeginSum != -1 && Var3 <= SumH && hs >= SumH){
                    BeginSum = i * 1.0 / VarB1 + (SumH - hs) / (hs - Var3) / VarB1;
                }
                if (EndSum != -1 && Var3 >= SumH && hs <= SumH){
                    EndSum = i * 1.0 / VarB1 + (SumH - hs) / (hs - Var3) / VarB1;
                }
            }
            // Subtracting dTime turns scan hours into local time, e.g. 3.25 with dTime -2 gives
            // 5.25.
            if (TimeRise != -1){
                TimeRise = Time24(TimeRise - dTime);
            }
            if (TimeSet != -1){
                TimeSet = Time24(TimeSet - dTime);
            }
            if (BeginSum != -1){
                BeginSum = Time24(BeginSum - dTime);
            }
            if (EndSum != -1){
                EndSum = Time24(EndSum - dTime);
            }
        }

        /// <summary>
        /// Right ascension comes from the x-y direction and is shifted into [0, 360). Declination
        /// is the vector's elevation above the x-y plane, in [-90, 90].
        /// </summary>
        private void Angles_from_Vector(double[] R, ref double ra, ref double dec){
            ra = Math.Atan2(R[1], R[0]) / dr;
            dec = Math.Atan2(R[2], Math.Sqrt(R[0] * R[0] + R[1] * R[1])) / dr;
            if (ra < 0){
                ra = ra + 360;
            }
        }

        /// <summary>
        /// MD splits into whole days (Var0) and seconds of the day (var1). The T0 polynomial yields
        /// seconds, /3600*15 converts them to degrees at 15 per hour, and whole 360s are removed
        /// from the top.
        /// </summary>
        private double JD_Sideral_Grinvich(double MD){
            Var0 = Trunc(MD);
            T0 = (Var0 - 51544.5) / 36525;
            double Var7 = 24110.54841 + 8640184.812 * T0 + 0.093104 * T0 * T0 - 6.2e-6 * T0 * T0 * T0;
            var1 = (MD - Var0) * 86400;
            Var7 = (Var7 + var1 * 1.002738) / 3600 * 15;
            while (Var7 >= 360){
                Var7 -= 360;
            }
            return Var7;
        }

        /// <summary>
        /// VarD2, an angle in degrees from T0 and the hour, is corrected by sine terms of VarD1. It
        /// becomes a unit vector with zero z, which is rotated about the x axis by the fixed angle
        /// in var1 to fill sun.
        /// </summary>
        private void SunPoz(double MD, double[] sun){
            double[] R = new double[3];
            T0 = (Trunc(MD) - 51544.5) / 36525;
            Var0 = (MD - Trunc(MD)) * 24;
            VarD1 = 357.528 + 35999.05 * T0 + 0.04107 * Var0;
            VarD2 = 280.46 + 36000.772 * T0 + 0.04107 * Var0;
            VarD2 = VarD2 + (1.915 - 0.0048 * T0) * Math.Sin(VarD1 * dr) + 0.02 * Math.Sin(2 * VarD1 * dr);
            R[0] = Math.Cos(VarD2 * dr);
            R[1] = Math.Sin(VarD2 * dr);
            R[2] = 0;
            var1 = 0.4090926276733472;
            sun[0] = R[0];
            sun[1] = R[1] * Math.Cos(var1) - R[2] * Math.Sin(var1);
            sun[2] = R[1] * Math.Sin(var1) + R[2] * Math.Cos(var1);
        }

        /// <summary>
        /// Local noon of date is the reference instant, and all outputs are reset first, so a day
        /// without an event leaves its properties at DateTime.MinValue. MD is truncated to a whole
        /// day, so the first sun position refers to that day's start and the second to the next
        /// day's.
        /// </summary>
        public void Calc(DateTime date){
            Year = date.Year;
            Mon = (byte)date.Month;
            Day = (byte)date.Day;
            Hour = 12;
            Mins = 0;
            TwilightBegin = TwilightEnd = SunSet = SunRise = DateTime.MinValue;
            TimeRise = TimeSet = BeginSum = EndSum = 0;
            double[] R = new double[3];
            double[] R1 = new double[3];
            TimeM = (float)(Hour + Mins / 60.0);
            double md = UniversalTime_MD();
            MD = Trunc(md);
            // Longitude in degrees is added unwrapped to the sidereal angle.
            SideralTime = (JD_Sideral_Grinvich(MD) + Longitude);
            SunPoz(MD, R);
            Angles_from_Vector(R, ref RaSun[0], ref DecSun[0]);
            SunPoz(MD + 1, R1);
            Angles_from_Vector(R1, ref RaSun[1], ref DecSun[1]);
            SunRiseCalc();
            // Hours and minutes are added to midnight of date; TimeRise_h stores -1 when the rise
            // is absent.
            if (TimeRise != -1){
                Hour_hm(TimeRise);
                TimeRise_h = (int)(Time24(Hour));
                TimeRise_m = Mins;
                Hour_hm(TimeSet);
                TimeSet_h = (int)(Time24(Hour));
                TimeSet_m = Mins;
                SunSet = SunRise = date.Date;
                SunRise = SunRise.AddHours(TimeRise_h);
                SunRise = SunRise.AddMinutes(TimeRise_m);
                SunSet = SunSet.AddHours(TimeSet_h);
                SunSet = SunSet.AddMinutes(TimeSet_m);
            }
            else{
                TimeRise_h = -1;
            }
            // The twilight properties follow the same pattern, keyed on BeginSum, with EndSum
            // converted alongside it.
            if (BeginSum != -1){
                Hour_hm(BeginSum);
                if (Hour > 24){
                    Hour -= 24;
                }
                BeginSum_h = Hour;
                BeginSum_m = Mins;
                Hour_hm(EndSum);
                if (Hour > 24){
                    Hour -= 24;
                }
                EndSum_h = Hour;
                EndSum_m = Mins;
                TwilightEnd = TwilightBegin = date.Date;
                TwilightBegin = TwilightBegin.AddHours(BeginSum_h);
                TwilightBegin = TwilightBegin.AddMinutes(BeginSum_m);
                TwilightEnd = TwilightEnd.AddHours(EndSum_h);
                TwilightEnd = TwilightEnd.AddMinutes(EndSum_m);
            }
            else{
                BeginSum_h = -1;
            }
        }
    }
}
