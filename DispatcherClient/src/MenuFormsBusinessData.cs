/*
 * Plain holder for one business message: command name and GUID, a result string, piece index,
 * last-piece flag and socket type. A new object has empty strings, piece 0 and last piece set to
 * true, so a single-piece message needs no piece setup.
 */
using BasicDataContainer;
using BusinessCenter;
namespace DispatcherClient
{
	public class MenuFormsBusinessData : IBasicBusinessData, IBusinessData
	{
		private int _nCurPiece;
		private string _commandName = string.Empty;
		private string _result = string.Empty;
		private string _cmdGuid = string.Empty;
		/// <summary>
		/// Starts true, so a freshly created object reports itself as the last piece unless a
		/// caller changes it.
		/// </summary>
		private bool _bLastPiece = true;

		public int SocketType { get; set; }

		public MenuFormsBusinessData()
		{
		}
		public int GetCurrentPiece()
		{
			return _nCurPiece;
		}
		public void SetCurrentPiece(int curPiece)
		{
			_nCurPiece = curPiece;
		}
		public bool GetIsLastPiece()
		{
			return _bLastPiece;
		}
		public void SetIsLastPiece(bool isLastPiece)
		{
			_bLastPiece = isLastPiece;
		}
		public string GetCommandGUID()
		{
			return _cmdGuid;
		}
		public void SetCommandGUID(string guid)
		{
			_cmdGuid = guid;
		}
		public string GetCommandName()
		{
			return _commandName;
		}
		public void SetCommandName(string cmdName)
		{
			_commandName = cmdName;
		}
		public string GetResult()
		{
			return _result;
		}
		public void SetResult(string result)
		{
			_result = result;
		}
	}
}
