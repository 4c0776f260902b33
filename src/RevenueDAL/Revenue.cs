/*
 * Defines typed tables and rows for linked flight records, their service lines, contracts,
 * services, prices and route types. A table's NewRowFromBuilder override is what lets the rows
 * filled into it be cast to the matching row type. Tables without one hold plain DataRow values,
 * read by column name. Of a service line's properties, only rate, amount, VAT, currency, price id
 * and capacity can be set; these are the values handed back to UpdateAmount once a line is priced.
 */
using System;
using System.Data;

// The typed tables of the Revenue database. A table takes its columns from the function that
// fills it; a row reads a column with a cast, so a null column throws.
namespace RevenueDAL.Revenue
{
    public class AccFlightDataTable : DataTable
    {
        /// <summary>
        /// Without this override, a fill would create plain DataRow objects, and a cast to the row
        /// type would throw.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AccFlightRow(builder); }
    }

    public class AccFlightRow : DataRow
    {
        public AccFlightRow(DataRowBuilder builder) : base(builder) { }
        public string ArrFlightNo { get { return (string)this["ArrFlightNo"]; } }
        public DateTime ArrFlightDate { get { return (DateTime)this["ArrFlightDate"]; } }
        public string DepFlightNo { get { return (string)this["DepFlightNo"]; } }
        public DateTime DepFlightDate { get { return (DateTime)this["DepFlightDate"]; } }
        public string CheckStatus { get { return (string)this["CheckStatus"]; } }
        public string Status { get { return (string)this["Status"]; } }
        /// <summary>
        /// Unboxed as int, so the column must be a non-null 32-bit integer; a bigint column would
        /// throw.
        /// </summary>
        public int GhldInvoiceId { get { return (int)this["GhldInvoiceId"]; } }
    }

    public class AccFlightRevenueDataTable : DataTable
    {
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AccFlightRevenueRow(builder); }
    }

    public class AccFlightRevenueRow : DataRow
    {
        public AccFlightRevenueRow(DataRowBuilder builder) : base(builder) { }
        public int AccFlightRevenueId { get { return (int)this["AccFlightRevenueId"]; } }
        public int AccFlightId { get { return (int)this["AccFlightId"]; } }
        public int ServiceId { get { return (int)this["ServiceId"]; } }
        /// <summary>
        /// Read as float, so the function must return a single-precision column; a double-precision
        /// one fails the unboxing cast even when the value fits.
        /// </summary>
        public float Quantity { get { return (float)this["Quantity"]; } }
        public int TotalMinute { get { return (int)this["TotalMinute"]; } }
        public decimal Rate { get { return (decimal)this["Rate"]; } set { this["Rate"] = value; } }
        public decimal Amount { get { return (decimal)this["Amount"]; } set { this["Amount"] = value; } }
        public decimal VAT { get { return (decimal)this["VAT"]; } set { this["VAT"] = value; } }
        public string Currency { get { return (string)this["Currency"]; } set { this["Currency"] = value; } }
        public int ServicePriceId { get { return (int)this["ServicePriceId"]; } set { this["ServicePriceId"] = value; } }
        public string Capacity { get { return (string)this["Capacity"]; } set { this["Capacity"] = value; } }
    }

    /// <summary>
    /// No row override, so its rows are plain DataRow values.
    /// </summary>
    public class AccFlightRevenueDetailDataTable : DataTable { }

    public class ContractDataTable : DataTable
    {
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContractRow(builder); }
    }

    public class ContractRow : DataRow
    {
        public ContractRow(DataRowBuilder builder) : base(builder) { }
        public int ContractID { get { return (int)this["ContractID"]; } }
    }

    /// <summary>
    /// Read by column name; the pricing tests take BlockMinute and VAT from its rows.
    /// </summary>
    public class ContractServiceDataTable : DataTable { }

    public class ServiceDataTable : DataTable
    {
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ServiceRow(builder); }
    }

    public class ServiceRow : DataRow
    {
        public ServiceRow(DataRowBuilder builder) : base(builder) { }
        public int ServiceId { get { return (int)this["ServiceId"]; } }
    }

    public class Sel_ServiceAndAccFlightRevenueDataTable : DataTable { }

    public class ServicePriceDataTable : DataTable
    {
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ServicePriceRow(builder); }
    }

    public class ServicePriceRow : DataRow
    {
        public ServicePriceRow(DataRowBuilder builder) : base(builder) { }
        public int ServicePriceId { get { return (int)this["ServicePriceId"]; } }
        public decimal Price { get { return (decimal)this["Price"]; } }
        public string Currency { get { return (string)this["Currency"]; } }
        public string Capacity { get { return (string)this["Capacity"]; } }
        /// <summary>
        /// A decimal like Price; the adapters' CalculateExtraServiceCharge takes a decimal of the
        /// same name.
        /// </summary>
        public decimal SecondBlockCharge { get { return (decimal)this["SecondBlockCharge"]; } }
    }

    public class Sel_ListCityRouteTypeDataTable : DataTable
    {
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Sel_ListCityRouteTypeRow(builder); }
    }

    /// <summary>
    /// No typed properties, so its values are read by column name.
    /// </summary>
    public class Sel_ListCityRouteTypeRow : DataRow
    {
        public Sel_ListCityRouteTypeRow(DataRowBuilder builder) : base(builder) { }
    }
}
