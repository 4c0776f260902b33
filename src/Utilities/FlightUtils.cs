using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
    public class FlightUtils
    {
        /// <summary>
        /// Splits a route such as "HAN-SGN-BKK" at its middle station into the arrival part
        /// ("HAN-SGN") and the departure part ("SGN-BKK").
        /// </summary>
        public static void SplitRoute(string route, ref string arrRoute, ref string depRoute)
        {
            string[] stations = route.Split('-');
            int middle = stations.Length / 2;
            arrRoute = string.Join("-", stations.Take(middle + 1));
            depRoute = string.Join("-", stations.Skip(middle));
        }

        /// <summary>
        /// Joins two legs into one route, the earlier leg by date first and the station where they
        /// meet written once. An empty station means the one that the legs share.
        /// </summary>
        public static string MergeRoute(string arrRoute, string depRoute, DateTime arrDate, DateTime depDate, string station)
        {
            string first = arrDate <= depDate ? arrRoute : depRoute;
            string second = arrDate <= depDate ? depRoute : arrRoute;
            if (first == "" || second == "")
                return first + second;

            List<string> stations = first.Split('-').ToList();
            string[] next = second.Split('-');
            if (station == "")
                station = stations.Last();
            if (stations.Last() == station && next[0] == station)
                stations.RemoveAt(stations.Count - 1);
            return string.Join("-", stations.Concat(next));
        }

        /// <summary>
        /// The airline designator of a flight number: "VN" for "VN210", "" for an empty number.
        /// </summary>
        public static string GetCarrier(string flightNo)
        {
            return flightNo.Length < 2 ? "" : flightNo.Substring(0, 2);
        }
    }
}
