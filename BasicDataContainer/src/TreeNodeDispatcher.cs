/*
 * Extends a WinForms TreeNode with a dispatcher object, its GUID, a user name, a display string
 * and a mouse flag, all stored as given. ShowText is kept apart from the TreeNode's own Text, and
 * nothing here keeps the two in step or ties DispatcherGUID to the OnlineDispatcher object.
 */
using System.Windows.Forms;

namespace BasicDataContainer
{
    public class TreeNodeDispatcher : TreeNode
    {
        private IOnlineDispatcher _pOnlineDispatcher;
        private bool _isMouseMove = false;
        private string _dispatcherGUID = string.Empty;
        private string _showText = string.Empty;

        public TreeNodeDispatcher()
        {
        }

        public IOnlineDispatcher OnlineDispatcher
        {
            get { return _pOnlineDispatcher; }
            set { _pOnlineDispatcher = value; }
        }

        public bool IsMouseMove
        {
            get { return _isMouseMove; }
            set { _isMouseMove = value; }
        }

        public string ShowText
        {
            get { return _showText; }
            set { _showText = value; }
        }

        public string UserName
        {
            get;
            set;
        }
        public string DispatcherGUID
        {
            get { return _dispatcherGUID; }
            set 
            {
                _dispatcherGUID = value; 
            }
        }
    }
}
