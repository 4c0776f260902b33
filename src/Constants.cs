/*
 * Shared string constants for statuses, usage tags, receipt and invoice types, service kinds and
 * units, series and route types. It also holds the NULL_DATE value used for an empty date and the
 * base station shared by the whole process.
 */
using System;


namespace RevenueBLL
{
    public class Constants
    {
        public const String PROJECT_NAME = "Revenue";
        public const String STATUS_TEMP = "";
        public const String STATUS_OK = "OK";
        public const String STATUS_CANCELLED = "CX";
        /// <summary>
        /// AccFlightBLL.CheckAndDelete compares against the literals "PR" and "LK", which have the
        /// same values as STATUS_PRINTED and STATUS_LOCKED.
        /// </summary>
        public const String STATUS_PRINTED = "PR";
        public const String STATUS_DELETED = "XX";
        public const String STATUS_VOID = "VD";
        public const String STATUS_LOCKED = "LK";

        public const String ACCFLIGHT_STATUS_OK = "OK";
        public const String ACCFLIGHT_STATUS_PRINTED = "PR";
        public const String ACCFLIGHT_STATUS_CANCELED = "CX";
        public const String ACCFLIGHT_STATUS_TEMP = "";
        public const String ACCFLIGHT_STATUS_DELETED = "XX";
        /// <summary>
        /// These usedFor values go through AccFlightBLL's save and lookup methods unchanged.
        /// </summary>
        public const String ACCFLIGHT_USED_FOR_ALL = "";
        public const String ACCFLIGHT_USED_FOR_GHLD_INVOICE = "Ghld";
        public const String ACCFLIGHT_USED_FOR_EXTRA_INVOICE = "Extra";

        public const String ACCFLIGHTRECEIPT_TYPE_GROUNDHANDLING = "GROUND_HANDLING";
        public const String ACCFLIGHTRECEIPT_TYPE_CHARTER = "RECEIPT_CHARTER";
        public const String ACCFLIGHTRECEIPT_TYPE_OTHER = "RECEIPT_OTHER";

        public const String ACCFLIGHTRECEIPT_STATUS_OK = "OK";
        /// <summary>
        /// Receipt statuses use different codes from the general statuses ("VOD" against "VD",
        /// "XXX" against "XX"), so the two sets cannot be swapped.
        /// </summary>
        public const String ACCFLIGHTRECEIPT_STATUS_VOID = "VOD";
        public const String ACCFLIGHTRECEIPT_STATUS_DELETED = "XXX";
        public const String ACCFLIGHTRECEIPT_STATUS_TEMP = "";

        public const String CHARGE_PERCENT = "Percent";
        public const String CHARGE_USD = "USD";
        public const String CHARGE_VND = "VND";

        public const String SERVICE_KIND_BASIC = "Basic Charge";
        /// <summary>
        /// The same literal is passed in AccFlightBLL.CheckAndDelete when it looks for existing
        /// service-charge revenue.
        /// </summary>
        public const String SERVICE_KIND_GHLD = "Service Charge";
        public const String SERVICE_KIND_CHARTER = "Charter";
        public const String SERVICE_KIND_OTHER = "Other Charge";
        public const String SERVICE_KIND_NON_FLIGHT = "Non-Flight";
        public const String SERVICE_KIND_NONE = "";

        public const String SERVICE_UNIT_HOUR = "Hour(s)";
        public const String SERVICE_UNIT_FLIGHT = "Flight(s)";
        public const String SERVICE_UNIT_M2 = "m2";
        public const String SERVICE_UNIT_PAX = "Pax(s)";
        public const String SERVICE_UNIT_SHEET = "Sheet(s)";
        public const String SERVICE_UNIT_STAFF = "Staff(s)";
        public const String SERVICE_UNIT_TIME = "Time(s)";
        public const String SERVICE_UNIT_UNIT = "Unit(s)";
        
        public const String SERIE_TYPE_RECEIPT_GHLD = "";
        public const String SERIE_TYPE_RECEIPT_CHARTER = "CHT";
        public const String SERIE_TYPE_RECEIPT_OTHER = "OTH";
        public const string INVOICE_TYPE_GHLD = "GHLD Invoice";
        public const string INVOICE_TYPE_EXTRA_SERVICES = "Extra Service Invoice";
        public const string INVOICE_TYPE_CGO = "Cgo Invoice";
        public const string INVOICE_TYPE_AEROBRIDGE_SERVICES = "Aerobridge Service List";

        public const string ROUTE_TYPE_ALL = "A";
        public const string ROUTE_TYPE_DOMESTIC = "D";
        public const string ROUTE_TYPE_INTERNATIONAL = "I";
        /// <summary>
        /// This is a static field, not a constant, so any code can reassign it. AccFlightBLL stores
        /// it as the date of a side with no flight number, and ContractBLL compares against it by
        /// value to fall back to the departure date.
        /// </summary>
        public static DateTime NULL_DATE = new DateTime(1900,1,1, 0,0,0);

        /// <summary>
        /// This is static, so there is one value for the whole process. SetBaseStation is an
        /// instance method but writes the same field as the BaseStation setter.
        /// </summary>
        private static string mvarBaseStation = string.Empty;

        public void SetBaseStation(string bs)
        {
            mvarBaseStation = bs;
        }

        public static string BaseStation
        {
            get { return mvarBaseStation; }
            set { mvarBaseStation = value; }
        }
    }
}
