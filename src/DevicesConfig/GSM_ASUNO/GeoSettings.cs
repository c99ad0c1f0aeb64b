/*
 * Serializable location and time-zone settings whose four values match the SunRiseSet constructor
 * parameters; the constructor supplies defaults.
 */
using System;

namespace DevicesConfig.GSM_ASUNO{
    [Serializable]
    public class GeoSettings{
        public GeoSettings(){
            Latitude = 57.01f;
            Longitude = 40.98f;
            Zone = 2;
            TwilightCorner = -6;
        }


        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public sbyte Zone { get; set; }
        public sbyte TwilightCorner { get; set; }
    }
}
