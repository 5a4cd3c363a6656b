/*
 * Wires the data-center protocol stack and processor into the shared BusinessCenter singleton when
 * constructed, and unregisters both when DisposeBasicDataBusiness is called or the object is
 * finalized.
 */
using BusinessCenter;

namespace DataCenter
{
    public class DataCenterSink
    {
        private IBusinessCenter _pBusinessCenter;
        private DataCenterProcessor _dataCenterProcessor = new DataCenterProcessor();
        private DataCenterStack _dataCenterStack = new DataCenterStack();

        public DataCenterSink()
        {
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            // The processor receives the business center before registration, so it is already
            // linked when it is registered.
            _dataCenterProcessor.SetBusinessCenter(_pBusinessCenter);
            _pBusinessCenter.RegisterProcessor(_dataCenterProcessor);
            _pBusinessCenter.RegisterProtocalStack(_dataCenterStack);
        }

        ~DataCenterSink()
        {
            _pBusinessCenter.UnRegisterProcessor(_dataCenterProcessor);
            _pBusinessCenter.UnRegisterProtocalStack(_dataCenterStack);
        }

        /// <summary>
        /// Unregisters the same processor and stack that the constructor registered.
        /// </summary>
        public void DisposeBasicDataBusiness()
        {
            _pBusinessCenter.UnRegisterProcessor(_dataCenterProcessor);
            _pBusinessCenter.UnRegisterProtocalStack(_dataCenterStack);
        }
    }
}
