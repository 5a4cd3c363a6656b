/*
 * Holds process-wide helpers for the dispatch plugin behind one lazily created shared instance:
 * fixed identifiers for all-call, broadcast, dispatcher and four SIP lines, localized captions,
 * picture-file paths, tree searches and IP conversions. Building the instance first computes the
 * pictures folder under the user's application-data directory and then fills an image dictionary
 * from embedded resources, so GetImageByName works from the first use of GetInstance.
 * GetRadioShowImage reads a radio's status flags under a lock, folds the emergency, general and
 * speed alarms into one alarm flag, and picks a per-vehicle helper. That helper returns a two-slot
 * array of image keys, a base icon and an overlay, which callers then turn into images through
 * GetImageByName.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using BasicDataContainer;
using ClientConfig;
using System;
using ControlFactroy;

namespace DispatchPlugin
{
    public class GlobalDispatch
    {
        /// <summary>
        /// Returned as-is by BroadCase; the localized caption for the same target comes from
        /// BroadcastName instead.
        /// </summary>
        private const string BROADCASE = "BROADCAST";
        /// <summary>
        /// Equals 16777215, the value with every bit of the low 24 set; it is exposed through
        /// AllCallNumber, while AllCallName supplies the matching localized caption.
        /// </summary>
        private const int ALLCALLNUMBER = 0X00FFFFFF;
        private const string OTHERRADIOEQUIPMENT = "OTHERRADIOEQUIPMENTGUID";
        /// <summary>
        /// Set on the first read of GetInstance and never cleared, so every later caller shares
        /// this one object and its image dictionary.
        /// </summary>
        private static GlobalDispatch _pGlobalDispatch = null;//全局的实例

        private bool _isInitVoipSuccess = false;
        /// <summary>
        /// Read and written only through IsDispatchCall; it starts false for the shared instance.
        /// </summary>
        private bool _isDispatchCall = false; // 是否强插
        /// <summary>
        /// Filled once by InitImageList in the constructor; since Dictionary.Add throws on a
        /// repeated key, each ImageName can be registered only once.
        /// </summary>
        private Dictionary<ImageName, Image> _AllImageList = new Dictionary<ImageName, Image>();
        /// <summary>
        /// Computed once in the constructor and always ends with a backslash, so GetPicturePath can
        /// append the file name directly.
        /// </summary>
        private string _picturePath = string.Empty;
        /// <summary>
        /// Used only by GetRadioShowImage, so concurrent callers of that method run one at a time.
        /// </summary>
        private object _lock = new object();
        //是否显示dispatcher
        private bool _isShowDispatcher = true;
        /// <summary>
        /// Private, so the only way to get an instance is GetInstance; the path is computed before
        /// the images are loaded.
        /// </summary>
        private GlobalDispatch()
        {
            _picturePath = PicturePath();
            InitImageList();
        }

        /// <summary>
        /// The first read creates the instance, and every later read returns that same object.
        /// </summary>
        public static GlobalDispatch GetInstance
        {
            get
            {
                if (_pGlobalDispatch == null)
                {
                    _pGlobalDispatch = new GlobalDispatch();
                }
                return _pGlobalDispatch;
            }
        }

        public int AllCallNumber
        {
            get
            {
                return ALLCALLNUMBER;
            }
        }

        public string OtherRadioGuid
        {
            get
            {
                return OTHERRADIOEQUIPMENT;
            }
        }

        /// <summary>
        /// The caption is looked up again on every read, so it follows whatever language the
        /// configuration currently returns.
        /// </summary>
        public string AllCallName
        {
            get
            {
                return GetInstance.GetLanguageName("CallPanel_CallAll");
            }
        }

        public string BroadCase
        {
            get
            {
                return BROADCASE;
            }
        }

        public string BroadcastName
        {
            get
            {
                return GetInstance.GetLanguageName("CallPanel_Broadcast");
            }
        }

        /// <summary>
        /// 返回图片路径
        /// </summary>
        /// <returns></returns>
        private string PicturePath()
        {
            // Environment.GetFolderPath gives the current user's roaming application-data folder.
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string diskPath = string.Empty;
            DirectoryInfo di = new DirectoryInfo(appDataFolder);
            // If that folder does not exist, diskPath stays empty and the built path starts with a
            // backslash, which Windows resolves from the root of the current drive.
            if (di.Exists)
            {
                diskPath = appDataFolder;
            }
            string directoryName = string.Format(@"{0}\{1}\{2}\Pictures\",
                   diskPath, "Calviria", "Evvevik_Client");

            return directoryName;
        }

        /// <summary>
        /// 返回图片全路径
        /// </summary>
        /// <param name="pictureName"></param>
        /// <returns></returns>
        public bool GetPicturePath(ref string pictureName)
        {
            // A null or empty name returns false and leaves the ref argument unchanged.
            if (string.IsNullOrEmpty(pictureName))
            {
                return false;
            }
            // The extension is always .jpg, and the ref argument is overwritten with the full path
            // even when the file is missing; for "abc" the caller gets the pictures folder plus
            // "abc.jpg", and the return value says whether it exists.
            string fileFullName = string.Format("{0}{1}.jpg", _picturePath, pictureName);
            pictureName = fileFullName;
            return File.Exists(fileFullName);
        }


        /// <summary>
        /// 是否初始化VOIP成功
        /// </summary>
        public bool IsInitVOIPSuccess
        {
            get
            {
                return _isInitVoipSuccess;
            }
            set
            {
                _isInitVoipSuccess = value;
            }
        }


        public bool IsShowDispatcher
        {
            get { return _isShowDispatcher; }
            set { _isShowDispatcher = value; }
        }

        /// <summary>
        /// An auto-property that defaults to false; nothing in this class reads it.
        /// </summary>
        public bool IsUseSIPPhone { get; set; }
        /// <summary>
        /// 加载语言
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetLanguageName(string key)
        {
            // Looks the key up in the "DispatchPlugin" section of the plugin language table and
            // converts the result with ToString.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("DispatchPlugin", key).ToString();
        }

        /// <summary>
        /// 递归调用查找对象
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        private TreeNodeEquipment FindTreenodeGuid(TreeNodeEquipment treeNode, string guid)
        {
            // Depth-first pre-order search: a node is tested before its children, and children are
            // tested in collection order, so the first match in that order wins when several nodes
            // share a GUID.
            if (treeNode == null)
            {
                return null;
            }

            if (treeNode.OneselfGUID == guid)
            {
                return treeNode;
            }

            // The foreach cast means any child that is not a TreeNodeEquipment raises
            // InvalidCastException, which CallFindEquipment catches.
            foreach (TreeNodeEquipment treeNodetemp in treeNode.Nodes)
            {
                TreeNodeEquipment retTreeNode = FindTreenodeGuid(treeNodetemp, guid);
                if (retTreeNode != null)
                {
                    return retTreeNode;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据guid返回一个对象
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public TreeNodeEquipment CallFindEquipment(TreeView treeView, string guid)
        {
            // Any exception, such as a null tree view or a node of another type, produces null,
            // the same result as a GUID that was not found.
            try
            {
                TreeNodeCollection tns = treeView.Nodes;
                // Roots are taken in order, and each root's whole subtree is searched before the
                // next root.
                foreach (TreeNodeEquipment treeNode in tns)
                {
                    TreeNodeEquipment retTreeNode = FindTreenodeGuid(treeNode, guid);
                    if (retTreeNode != null)
                    {
                        return retTreeNode;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// 递归调用查找对象
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        private TreeNodeDispatcher FindDispatcherGuid(TreeNodeDispatcher treeNode, string guid)
        {
            if (treeNode == null)
            {
                return null;
            }

            // String == compares ordinally and case-sensitively, so GUIDs differing only in letter
            // case do not match.
            if (treeNode.DispatcherGUID == guid)
            {
                return treeNode;
            }

            // As with the equipment search, a child that is not a TreeNodeDispatcher makes the
            // foreach cast throw.
            foreach (TreeNodeDispatcher treeNodetemp in treeNode.Nodes)
            {
                TreeNodeDispatcher retTreeNode = FindDispatcherGuid(treeNodetemp, guid);
                if (retTreeNode != null)
                {
                    return retTreeNode;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据guid返回一个对象
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public TreeNodeDispatcher CallFindDispatcher(TreeView treeView, string guid)
        {
            // Unlike CallFindEquipment there is no try/catch here, so a null tree view or a root
            // of another node type throws to the caller.
            TreeNodeCollection tns = treeView.Nodes;
            foreach (TreeNodeDispatcher treeNode in tns)
            {
                TreeNodeDispatcher retTreeNode = FindDispatcherGuid(treeNode, guid);
                if (retTreeNode != null)
                {
                    return retTreeNode;
                }
            }
            return null;
        }

        public ImageName[] GetRadioShowImage(IDMRRadio pRadio)
        {
            // All status reads and the image choice happen under _lock, so each call sees one
            // consistent pass over the radio.
            lock (_lock)
            {
                // Only a status value of exactly 1 counts as online; any other value counts as
                // offline.
                bool bOnline = pRadio.GetStatus(RadioStatus.ONLINESTR) == 1 ? true : false;
                int emergency = pRadio.GetStatus(RadioStatus.EMGALARMSTR);
                bool bEmergency = false;
                // Both 1 and 4 count as an emergency; every other value clears it.
                if (emergency == 1 || emergency==4)
                {
                    bEmergency = true;
                }
                else
                {
                    bEmergency = false;
                }		
                bool bgenAlarm = pRadio.GetStatus(RadioStatus.GENALARMSTR) == 1 ? true : false;
                bool bSpeedAlarm = pRadio.GetStatus(RadioStatus.SPEEDALARMSTR) == 1 ? true : false;
                bool bOrientation = pRadio.IsOrientation;
                // Kept as an int, because the helpers treat any nonzero value as disabled.
                int disable = pRadio.GetStatus(RadioStatus.DISABLE);
                string iconGuid = pRadio.GetIconGUID();
                // The icon GUID selects the vehicle family; PORTABLE, any unknown GUID and a null
                // GUID all fall through to the portable images.
                switch (iconGuid)
                {
                    case ConstData.IconGUID.BIKE:
                        // The alarm argument is true when any of the three alarms is set:
                        // emergency or general alarm forces true, and otherwise the speed alarm
                        // decides.
                        return GetBikeImage(bOrientation, bOnline, (bEmergency || bgenAlarm) ? true : bSpeedAlarm, disable);
                    case ConstData.IconGUID.CAR:
                        return GetCarImage(bOrientation, bOnline, (bEmergency || bgenAlarm) ? true : bSpeedAlarm, disable);
                    case ConstData.IconGUID.MOBILE:	
                        return GetMobileImage(bOrientation, bOnline, (bEmergency || bgenAlarm) ? true : bSpeedAlarm, disable);
                    case ConstData.IconGUID.MOTOUIPMENT:
                        return GetMotobikeImage(bOrientation, bOnline, (bEmergency || bgenAlarm) ? true : bSpeedAlarm, disable);
                    case ConstData.IconGUID.TRUCK:
                        return GetTruckImage(bOrientation, bOnline, (bEmergency || bgenAlarm) ? true : bSpeedAlarm, disable);
                    case ConstData.IconGUID.PORTABLE:
                    default:
                        return GetPortableImage(bOrientation, bOnline, (bEmergency || bgenAlarm) ? true : bSpeedAlarm, disable);
                }
            }
        }

		
        /// <summary>
        /// Slot 0 holds the base icon and slot 1 the overlay, which stays at default(ImageName)
        /// when no overlay applies. Traces: alarmed and offline gives [bike_emerg, offline];
        /// alarmed, online and disabled gives [bike_online, ImageDisable]; the same radio with
        /// orientation gives [bike_online, gps]; not alarmed, online, oriented and disabled gives
        /// [bike_online, ImageDisable].
        /// </summary>
        private ImageName[] GetBikeImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            ImageName[] imageNames = new ImageName[2];
			if (bAlarm)
			{	
				imageNames[0] = ImageName.bike_emerg;
                if (!bOnline)
				{
                    imageNames[1] = ImageName.offline;
				}
				// A disabled radio loses the alarm icon and shows its plain online or offline icon
				// with the disable overlay instead.
				if (disable != 0)
				{
					if (bOnline)
					{
						imageNames[0] = ImageName.bike_online;
                        imageNames[1] = ImageName.ImageDisable;
					}
					else
					{
						imageNames[0] = ImageName.bike_offline;
						imageNames[1] = ImageName.ImageDisable;
					}
				}

				// This runs after the disable check, so for an online radio with orientation the
				// gps overlay replaces ImageDisable in the alarm branch.
				if (bOnline)
				{
					if (IsOrientation)
					{
                        imageNames[1] = ImageName.gps;
					}
				}

				return imageNames;
			}

			// Without an alarm, the offline state shows through the base icon alone, and the
			// separate offline overlay is never used.
			if (bOnline)
			{				
				imageNames[0] = ImageName.bike_online;		
				if (IsOrientation)
				{
                    imageNames[1] = ImageName.gps;
				}
				// This is checked after orientation, so here the disable overlay wins over gps,
				// the opposite of the alarm branch.
				if (disable != 0)
				{			
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			else
			{				
				imageNames[0] = ImageName.bike_offline;		

				if (disable != 0)
				{					
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			return imageNames;
        }

        /// <summary>
        /// Follows the same decision rules and overlay precedence as GetBikeImage, using the car
        /// icons.
        /// </summary>
        private ImageName[] GetCarImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            ImageName[] imageNames = new ImageName[2];
			if (bAlarm)
			{
				imageNames[0] = ImageName.car_emerg;
                if (!bOnline)
				{
                    imageNames[1] = ImageName.offline;
				}
				if (disable != 0)
				{
					if (bOnline)
					{
						imageNames[0] = ImageName.car_online;
                        imageNames[1] = ImageName.ImageDisable;
					}
					else
					{
						imageNames[0] = ImageName.car_offline;
						imageNames[1] = ImageName.ImageDisable;
					}
				}

				if (bOnline)
				{
					if (IsOrientation)
					{
                        imageNames[1] = ImageName.gps;
					}
				}
				return imageNames;
			}

			if (bOnline)
			{				
				imageNames[0] = ImageName.car_online;			
				if (IsOrientation)
				{
                    imageNames[1] = ImageName.gps;
				}
				if (disable != 0)
				{					
                    imageNames[1] = ImageName.ImageDisable;				
				}
			}
			else
			{		
				imageNames[0] = ImageName.car_offline;			
				if (disable != 0)
				{				
                    imageNames[1] = ImageName.ImageDisable;					
				}
			}
			return imageNames;
        }

        /// <summary>
        /// Follows the same decision rules and overlay precedence as GetBikeImage, using the Mobile
        /// icons.
        /// </summary>
        private ImageName[] GetMobileImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            ImageName[] imageNames = new ImageName[2];
			if (bAlarm)
			{
				imageNames[0] = ImageName.Mobile_emerg;
                if (!bOnline)
				{
                    imageNames[1] = ImageName.offline;
				}
				if (disable != 0)
				{
					if (bOnline)
					{
						imageNames[0] = ImageName.Mobile_online;
                        imageNames[1] = ImageName.ImageDisable;
					}
					else
					{
						imageNames[0] = ImageName.Mobile_offline;
						imageNames[1] = ImageName.ImageDisable;
					}
				}
				if (bOnline)
				{
					if (IsOrientation)
					{
                        imageNames[1] = ImageName.gps;
					}
				}
				return imageNames;
			}

			if (bOnline)
			{				
				imageNames[0] = ImageName.Mobile_online;			
				if (IsOrientation)
				{
                    imageNames[1] = ImageName.gps;
				}
				if (disable != 0)
				{				
                    imageNames[1] = ImageName.ImageDisable;				
				}
			}
			else
			{				
				imageNames[0] = ImageName.Mobile_offline;			
				if (disable != 0)
				{					
                    imageNames[1] = ImageName.ImageDisable;				
				}
			}
			return imageNames;
        }

        /// <summary>
        /// Follows the same decision rules and overlay precedence as GetBikeImage, using the
        /// motocycle icons.
        /// </summary>
        private ImageName[] GetMotobikeImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            ImageName[] imageNames = new ImageName[2];
			if (bAlarm)
			{
				imageNames[0] = ImageName.motocycle_emerg;
                if (!bOnline)
				{
                    imageNames[1] = ImageName.offline;
				}
				if (disable != 0)
				{
					if (bOnline)
					{
						imageNames[0] = ImageName.motocycle_online;
                        imageNames[1] = ImageName.ImageDisable;
					}
					else
					{
						imageNames[0] = ImageName.motocycle_offline;
						imageNames[1] = ImageName.ImageDisable;
					}
				}

				if (bOnline)
				{
					if (IsOrientation)
					{
                        imageNames[1] = ImageName.gps;
					}
				}
				return imageNames;
			}

			if (bOnline)
			{				
				imageNames[0] = ImageName.motocycle_online;		
				if (IsOrientation)
				{
                    imageNames[1] = ImageName.gps;
				}
				if (disable != 0)
				{			
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			else
			{				
				imageNames[0] = ImageName.motocycle_offline;		

				if (disable != 0)
				{
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			return imageNames;
        }

        /// <summary>
        /// Follows the same decision rules and overlay precedence as GetBikeImage, using the
        /// Portable icons; GetRadioShowImage also uses it for unknown icon GUIDs.
        /// </summary>
        private ImageName[] GetPortableImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            ImageName[] imageNames = new ImageName[2];
			if (bAlarm)
			{
				imageNames[0] = ImageName.Portable_emerg;
                if (!bOnline)
				{
                    imageNames[1] = ImageName.offline;
				}
				if (disable != 0)
				{
					if (bOnline)
					{
						imageNames[0] = ImageName.Portable_online;
                        imageNames[1] = ImageName.ImageDisable;
					}
					else
					{
						imageNames[0] = ImageName.Portable_offline;
                        imageNames[1] = ImageName.ImageDisable;
					}
				}
				if (bOnline)
				{
					if (IsOrientation)
					{
                        imageNames[1] = ImageName.gps;
					}
				}
				return imageNames;
			}

			if (bOnline)
			{				
				imageNames[0] = ImageName.Portable_online;
				if (IsOrientation)
				{
                    imageNames[1] = ImageName.gps;
				}
				if (disable != 0)
				{				
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			else
			{				
				imageNames[0] = ImageName.Portable_offline;

				if (disable != 0)
				{				
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			return imageNames;
        }

        /// <summary>
        /// Follows the same decision rules and overlay precedence as GetBikeImage, using the truck
        /// icons.
        /// </summary>
        private ImageName[] GetTruckImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            ImageName[] imageNames = new ImageName[2];
			if (bAlarm)
			{				
				imageNames[0] = ImageName.truck_emerg;
                if (!bOnline)
				{
                    imageNames[1] = ImageName.offline;
				}
				if (disable != 0)
				{
					if (bOnline)
					{
						imageNames[0] = ImageName.truck_online;
                        imageNames[1] = ImageName.ImageDisable;
					}
					else
					{
						imageNames[0] = ImageName.truck_offline;
						imageNames[1] = ImageName.ImageDisable;
					}
				}
				if (bOnline)
				{
					if (IsOrientation)
					{
                        imageNames[1] = ImageName.gps;
					}
				}
				return imageNames;
			}

			if (bOnline)
			{				
				imageNames[0] = ImageName.truck_online;
				if (IsOrientation)
				{
                    imageNames[1] = ImageName.gps;
				}
				if (disable != 0)
				{				
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			else
			{				
				imageNames[0] = ImageName.truck_offline;
				if (disable != 0)
				{				
                    imageNames[1] = ImageName.ImageDisable;
				}
			}
			return imageNames;
        }

        /// <summary>
        /// 得到server的IP，返回uint类型
        /// </summary>
        /// <returns></returns>
        public uint GetServerIP()
        {
            // The configured address goes through IPToUInt32, so an unparsable address yields 0.
            return IPToUInt32(AppConfig.GetInstance.ServerIP);
        }

        /// <summary>
        /// 将XXX.XXX.XXX.XXX IP转化为 UInt32
        /// </summary>
        /// <param name="str">原始IP</param>
        /// <returns></returns>
        public uint IPToUInt32(string str)
        {
            try
            {
                uint ip = 0;
                string[] ss = str.Split('.');
                string rs;
                string s1, s2, s3, s4;
                s1 = int.Parse(ss[0]).ToString("X");
                s2 = int.Parse(ss[1]).ToString("X");
                s3 = int.Parse(ss[2]).ToString("X");
                s4 = int.Parse(ss[3]).ToString("X");
                rs = s1.PadLeft(2, '0') + s2.PadLeft(2, '0') + s3.PadLeft(2, '0') + s4.PadLeft(2, '0');
                ip = Convert.ToUInt32(rs, 16);
                return ip;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 将 Uint32 形式的 IP 转换为以 XXX.XXX.XXX.XXX 方式显示的 IP 地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public string UInt32ToIP(uint ip)
        {
            try
            {
                string hexIP = ip.ToString("X8");

                string n1 = hexIP.Substring(0, 2);
                string n11 = Convert.ToInt32(n1, 16).ToString();

                string n2 = hexIP.Substring(2, 2);
                string n22 = Convert.ToInt32(n2, 16).ToString();

                string n3 = hexIP.Substring(4, 2);
                string n33 = Convert.ToInt32(n3, 16).ToString();

                string n4 = hexIP.Substring(6, 2);
                string n44 = Convert.ToInt32(n4, 16).ToString();

                string rs = string.Format("{0}.{1}.{2}.{3}", new string[] { n11, n22, n33, n44 });
                return rs;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>/// {DispatcherCallGuid}/// </summary>
        public string DispatcherCallGuid
        {
            // This and the four SIP properties return fixed literal strings rather than generated
            // GUIDs, so they compare equal on every call.
            get { return "{DispatcherCallGuid}"; }
        }

        /// <summary>/// {SIPCallGuidOne}
        public string SIPCallGuidOne
        {
            get { return "{SIPCallGuidOne}"; }
        }
        /// <summary>/// {SIPCallGuidTwo}/// </summary>
        public string SIPCallGuidTwo
        {
            get { return "{SIPCallGuidTwo}"; }
        }
        /// <summary>/// {SIPCallGuidThree}
        public string SIPCallGuidThree
        {
            get { return "{SIPCallGuidThree}"; }
        }
        /// <summary>/// {SIPCallGuidFour}
        public string SIPCallGuidFour
        {
            get { return "{SIPCallGuidFour}"; }
        }

        /// <summary>/// 根据线路返回LineID
        /// </summary>
        /// <param name="sipCallGuid"></param>
        /// <returns></returns>
        public string GetSipLineID(string sipCallGuid)
        {
            // Equals is called on the argument, so a null sipCallGuid throws
            // NullReferenceException; any string that matches none of the four returns "1".
            if (sipCallGuid.Equals(SIPCallGuidOne))
            {
                return "1";
            }
            else if (sipCallGuid.Equals(SIPCallGuidTwo))
            {
                return "2";
            }
            else if (sipCallGuid.Equals(SIPCallGuidThree))
            {
                return "3";
            }
            else if (sipCallGuid.Equals(SIPCallGuidFour))
            {
                return "4";
            }
            return "1";
        }

        /// <summary>
        /// 根据线路返回录音GUID
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public string GetSipCallGuid(string lineID)
        {
            // This is the inverse of GetSipLineID, and an unmatched lineID such as "5" or null
            // falls back to line one. For the four known GUIDs, passing the result of GetSipLineID
            // back in here returns the original GUID.
            if (lineID == "1")
            {
                return SIPCallGuidOne;
            }
            else if (lineID == "2")
            {
                return SIPCallGuidTwo;
            }
            else if (lineID == "3")
            {
                return SIPCallGuidThree;
            }
            else if (lineID == "4")
            {
                return SIPCallGuidFour;
            }
            return SIPCallGuidOne;
        }

        /// <summary>
        /// Called once from the constructor. The icon keys that the vehicle helpers return are all
        /// registered here, along with toolbar, tree and group images.
        /// </summary>
        private void InitImageList()
        {
            _AllImageList.Add(ImageName.offline, Resource.offline);
            _AllImageList.Add(ImageName.ImageDisable, Resource.disable);
            _AllImageList.Add(ImageName.gps, Resource.gps);

            _AllImageList.Add(ImageName.bike_emerg, Resource.bike_emerg);
            _AllImageList.Add(ImageName.bike_online, Resource.bike_online);
            _AllImageList.Add(ImageName.bike_offline, Resource.bike_offline);

            _AllImageList.Add(ImageName.car_emerg, Resource.car_emerg);
            _AllImageList.Add(ImageName.car_online, Resource.car_online);
            _AllImageList.Add(ImageName.car_offline, Resource.car_offline);

            _AllImageList.Add(ImageName.Mobile_emerg, Resource.Mobile_emerg);
            _AllImageList.Add(ImageName.Mobile_online, Resource.Mobile_online);
            _AllImageList.Add(ImageName.Mobile_offline, Resource.Mobile_offline);

            _AllImageList.Add(ImageName.motocycle_emerg, Resource.motocycle_emerg);
            _AllImageList.Add(ImageName.motocycle_online, Resource.motocycle_online);
            _AllImageList.Add(ImageName.motocycle_offline, Resource.motocycle_offline);

            _AllImageList.Add(ImageName.Portable_emerg, Resource.Portable_emerg);
            _AllImageList.Add(ImageName.Portable_online, Resource.Portable_online);
            _AllImageList.Add(ImageName.Portable_offline, Resource.Portable_offline);

            _AllImageList.Add(ImageName.truck_emerg, Resource.truck_emerg);
            _AllImageList.Add(ImageName.truck_online, Resource.truck_online);
            _AllImageList.Add(ImageName.truck_offline, Resource.truck_offline);

            _AllImageList.Add(ImageName.ImageFresh, Resource.fresh);
            _AllImageList.Add(ImageName.ImageTrack, Resource.track);
            _AllImageList.Add(ImageName.ImageUnTrack, Resource.untrack);
            _AllImageList.Add(ImageName.ImageMap, Resource.map);
            _AllImageList.Add(ImageName.ImageUnMap, Resource.unmap);

            _AllImageList.Add(ImageName.Group, Resource.Group);
            _AllImageList.Add(ImageName.others, Resource.others);
            _AllImageList.Add(ImageName.dispatch, Resource.dispatch);
            _AllImageList.Add(ImageName.MRD_online, Resource.MRD_online);
            _AllImageList.Add(ImageName.MRD_offline, Resource.MRD_offline);
            _AllImageList.Add(ImageName.RP_online, Resource.RP_online);
            _AllImageList.Add(ImageName.RP_offline, Resource.RP_offline);
            _AllImageList.Add(ImageName.treenode_unfold_on, Resource.treenode_unfold_on);
            _AllImageList.Add(ImageName.treenode_unfold, Resource.treenode_unfold);
            _AllImageList.Add(ImageName.treenode_fold_on, Resource.treenode_fold_on);
            _AllImageList.Add(ImageName.treenode_fold, Resource.treenode_fold);
            _AllImageList.Add(ImageName.folder, Resource.folder);

            // The group-mute key maps to the speaker-off picture and the unmute key to the
            // speaker-on picture.
            _AllImageList.Add(ImageName.ImageGroupMute, Resource.speaker_off);
            _AllImageList.Add(ImageName.ImageUnGroupMute, Resource.speaker_on);
        }

        public Image GetImageByName(ImageName imageName)
        {
            // Keys that InitImageList never registered return null; an empty overlay slot from
            // GetRadioShowImage resolves to an image only if default(ImageName) happens to be a
            // registered key.
            if (_AllImageList.ContainsKey(imageName))
            {
                return _AllImageList[imageName];
            }
            return null;
        }

        /// <summary>
        /// 强插标志
        /// </summary>
        public bool IsDispatchCall
        {
            // A plain flag that callers set and read; this class keeps it and never changes it by
            // itself.
            get { return _isDispatchCall; }
            set { _isDispatchCall = value; }
        }


    }
}
