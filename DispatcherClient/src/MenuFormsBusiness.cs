/*
 * Connects the menu forms to the business center in both directions. For outgoing requests, each
 * _Req method reads keys from a Hashtable and fills an AccountBusinessData object. SendData then
 * forwards it, but only if SetBusinessCenter has supplied a center; otherwise the request is
 * silently dropped. For incoming data, ProcessBusinessData wraps the data in a SegMessage named
 * after its command and queues it on MessageProcesser with this object as the handler.
 * OnMessageProcess then acts only on "Account Edit Acknowledge" and reports to the sink, so
 * SetITestPluginBusinessSink must run before such a message arrives.
 */
using System.Collections;
using BasicDataContainer;
using BusinessCenter;
using MessageCenter;
namespace DispatcherClient
{
	public class MenuFormsBusiness : IBusinessProcessor, IMenuFormsBusiness, IMessageProcess
	{
		private IMenuFormsBusinessSink _pSink;

		private IBusinessCenter _pCenter;
		/// <summary>
		/// ht must hold "AccountGUID", "Password" and "CMDGUID". The Hashtable indexer returns null
		/// for a missing key, so ToString then throws.
		/// </summary>
		public void UpdateAccount_Req(Hashtable ht)
		{
			AccountBusinessData accountBusinessData = new AccountBusinessData();
			((UserAccount)accountBusinessData).SetUserGUID(ht["AccountGUID"].ToString());
			((UserAccount)accountBusinessData).SetPwd(ht["Password"].ToString());
			((IBusinessData)accountBusinessData).SetCommandName("Update Account Password");
			((IBusinessData)accountBusinessData).SetCommandGUID(ht["CMDGUID"].ToString());
			SendData((IBusinessData)(object)accountBusinessData, 0);
		}
		/// <summary>
		/// Needs the keys "AccountGUID", "RadioID" and "CMDGUID". The RadioID value is stored as
		/// the account's call ID.
		/// </summary>
		public void UpdateAccountCallID_Req(Hashtable ht)
		{
			AccountBusinessData accountBusinessData = new AccountBusinessData();
			((UserAccount)accountBusinessData).SetUserGUID(ht["AccountGUID"].ToString());
			((UserAccount)accountBusinessData).SetCallID(ht["RadioID"].ToString());
			((IBusinessData)accountBusinessData).SetCommandName("Update Account CallID");
			((IBusinessData)accountBusinessData).SetCommandGUID(ht["CMDGUID"].ToString());
			SendData((IBusinessData)(object)accountBusinessData, 0);
		}
		public void OnMessageProcess(SegMessage message)
		{
			if (message.CommandName == "Account Edit Acknowledge")
			{
				AccountBusinessData val = message.Message as AccountBusinessData;
				// Payloads that are not AccountBusinessData are ignored without any report to the
				// sink.
				if (val != null)
				{
					_pSink.AccountEditAcknowledge(((IBusinessData)val).GetCommandGUID(), ((UserAccount)val).GetUserGUID(), ((UserAccount)val).GetResult());
				}
			}
		}
		public void SetITestPluginBusinessSink(IMenuFormsBusinessSink pSink)
		{
			_pSink = pSink;
		}
		public void SendData(IBusinessData pObj, int socketTpye)
		{
			// Data sent before a center is set is discarded, with no error.
			if (_pCenter != null)
			{
				_pCenter.SendBusinessData(pObj, socketTpye);
			}
		}
		public void ProcessBusinessData(IBusinessData pData)
		{
			// A null pData is ignored and nothing is queued.
			if (pData != null)
			{
				string commandName = pData.GetCommandName();
				SegMessage message = new SegMessage(commandName, (object)pData);
				MessageProcesser.GetInstance.PushMessage((IMessageProcess)(object)this, message, false);
			}
		}
		public void SetBusinessCenter(IBusinessCenter pCenter)
		{
			_pCenter = pCenter;
		}
	}
}
