/*
 * Returns service price rows for a flight, service and contract by passing the ids to a lazily
 * created table adapter.
 */
using System.Linq;
using RevenueDAL;
using RevenueDAL.RevenueTableAdapters;
using System.ComponentModel;
using FlightBLL;

namespace RevenueBLL
{
    [DataObject]
    public class ServicePriceBLL
    {
        protected RevenueDAL.RevenueTableAdapters.ServicePriceTableAdapter Adapter
        {
            get 
            {
                // The adapter is built on first access and reused for later calls on this
                // instance.
                if (_adapter == null)
                    _adapter = new RevenueDAL.RevenueTableAdapters.ServicePriceTableAdapter();
                return _adapter;
            }
        }
        private RevenueDAL.RevenueTableAdapters.ServicePriceTableAdapter _adapter = null;
        /// <summary>
        /// Flagged as the default select method for design-time data-source binding.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public RevenueDAL.Revenue.ServicePriceDataTable GetPrice(int accFlightId, int serviceId, int contractId) 
        {
            // The ids pass through unchanged, and the matching rows come from the adapter's query.
            return Adapter.GetServicePrice(accFlightId, serviceId, contractId);
        }
    }
}
