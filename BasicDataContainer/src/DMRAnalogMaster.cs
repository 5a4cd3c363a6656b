/*
 * Extends the DMRMaster base with two stored settings for an analog master, a COM port number and
 * a volume object. Each is read and written through a getter and setter pair with no validation.
 */
namespace BasicDataContainer
{
    public class DMRAnalogMaster : DMRMaster, IDMRAnalogMaster
    {
        private int _comPort;
        private IVolume _pVolume;

        private object _lock = new object();

        public DMRAnalogMaster()
            : base()
        {
 
        }

#region IDMRAnalogMaster 成员

        public int GetComPort()
        {
            return _comPort;
        }

        public void SetComPort(int comPort)
        {
            _comPort = comPort;
        }

        public IVolume GetVolume()
        {
            return _pVolume;
        }

        public void SetVolume(IVolume pVolume)
        {
            _pVolume = pVolume;
        }

#endregion
    }
}
