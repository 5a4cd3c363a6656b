/*
 * Converts between business data objects and command parameter objects for login-related traffic.
 * GetNetBuffer turns outgoing Login or Logout data into a CommandParam that carries the command
 * name, the GUID and named string properties. Parser does the reverse for incoming messages: it
 * switches on the command name to build typed business data, and two private helpers handle the
 * richer Login Response and License Info shapes. GetSurpportCommand lists the incoming names
 * Parser recognizes. Both conversion methods return null instead of throwing when the input is
 * null, the name is unknown or any step fails.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using BasicDataContainer;

namespace DispatcherClient
{
    public class LoginProtocalStack : IProtocalStack
    {
        /// <summary>
        /// The command name picks the case, and the object must also cast to the matching type; a
        /// "Login" name on an object that is not LoginData yields null.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                if (pData == null)
                    return null;

                string commandName = pData.GetCommandName();
                switch(commandName)
                {
                    case "Login":
                        {
                            LoginData loginData = pData as LoginData;
                            if (loginData == null)
                                return null;
                            CommandParam loginCommand = new CommandParam(commandName);
                            string csGuid = loginData.GetCommandGUID();
                            // Copies the business data's GUID onto the outgoing command, so both
                            // carry the same identifier.
                            loginCommand.SetCommandGUID(csGuid);
                            loginCommand.AddProperty("LoginType", loginData.LoginType);
                            loginCommand.AddProperty("ConnectType", loginData.ConnectType);
                            loginCommand.AddProperty("Username", loginData.UserName);
                            loginCommand.AddProperty("Password", loginData.Password);

                            return loginCommand;
                        }
                    case "Logout":
                        {
                            LogoutData logoutData = pData as LogoutData;
                            if (logoutData == null)
                                return null;

                            CommandParam logoutCommand = new CommandParam(commandName);
                            string csGuid = logoutData.GetCommandGUID();
                            logoutCommand.SetCommandGUID(csGuid);
                            // Logout sends only the user name, unlike Login's four properties.
                            logoutCommand.AddProperty("Username", logoutData.UserName);

                            return logoutCommand;
                        }
                    // Unknown names yield null, and so do the incoming response names, which this
                    // method does not build.
                    default:
                        return null;
                }
            }
            catch
            {
                // Any exception from a getter, the constructor or AddProperty ends up here, so the
                // caller sees the same null as for an unsupported command.
                return null;
            }
        }

        /// <summary>
        /// Logout Response and KickOut are mapped inline, while Login Response and License Info go
        /// to helpers. A name matching no case leaves ret null.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                IBusinessData ret = null;
                if(param!=null)
                {
                    string commandName = param.GetCommandName();
                    switch(commandName)
                    {
                        // Incoming names contain a space, so "Login Response" never collides with
                        // the outgoing "Login".
                        case "Login Response":
                            return Parser_LoginResponse(param);
                        case "Logout Response":
                            {
                                LogoutResponseBusinessData flr = new LogoutResponseBusinessData();
                                flr.SetCommandName(param.GetCommandName());
                                flr.SetCommandGUID(param.GetCommandGUID());
                                flr.UserName = param.GetPropertyValue("Username");
                                ret = flr;
                            }
                            break;
                        case "KickOut":
                            {
                                KickOutBusinessData kbd = new KickOutBusinessData();
                                kbd.SetCommandName(param.GetCommandName());
                                kbd.SetCommandGUID(param.GetCommandGUID());
                                // ClientGUID and Reason are copied as raw strings, with no parsing
                                // or validation.
                                kbd.ClientGUID = param.GetPropertyValue("ClientGUID");
                                kbd.Reason = param.GetPropertyValue("Reason");
                                ret = kbd;
                            }
                            break;
                        case "License Info":
                            return Parser_LicenseInfo(param);
                    }
                }
                else
                    return ret;
                return ret;
            }
            catch
            {
                // Also catches parse failures thrown inside the helpers, so one malformed field
                // discards the whole message.
                return null;
            }
        }

        /// <summary>
        /// Plain string fields are copied directly. Role, HeartbeatInterval and DateTime are parsed
        /// only when present and non-empty, so absent values keep the object's defaults. For
        /// example, Role "3" becomes 3, while Role "abc" makes int.Parse throw, which reaches
        /// Parser's catch.
        /// </summary>
        private IBusinessData Parser_LoginResponse(IParam param)
        {
            LoginResponseBusinessData lResp = new LoginResponseBusinessData();
            lResp.SetCommandName(param.GetCommandName());
            lResp.SetCommandGUID(param.GetCommandGUID());
            lResp.UserGUID = param.GetPropertyValue("UserGUID");
            lResp.UserName = param.GetPropertyValue("Username");
            lResp.Status = param.GetPropertyValue("Status");
            if(!string.IsNullOrEmpty(param.GetPropertyValue("Role")))
            {
                lResp.Role = int.Parse(param.GetPropertyValue("Role"));
            }

            //Parse PermissionWords
            List<IParamProperty> pwsProperty = param.GetProperty("PermissionWords");
            // Permission words are read only when there is exactly one PermissionWords container;
            // zero or several containers leave the list empty.
            if(pwsProperty!=null && pwsProperty.Count == 1)
            {
                List<IParamProperty> pwList = pwsProperty[0].GetChild("PermissionWord");
                if (pwList != null && pwList.Count > 0)
                {
                    foreach (IParamProperty pwp in pwList)
                    {
                        PermissionWord pw = new PermissionWord();
                        // Each PermissionWord child supplies its name and value through its own
                        // child elements, and entries are appended in document order.
                        pw.SetPermissionName(pwp.GetChildValue("PermissionName"));
                        pw.SetPermissionValue(pwp.GetChildValue("PermissionValue"));
                        lResp.AppendPermissionWord(pw);
                    }
                }
            }
            lResp.DisplayName = param.GetPropertyValue("DisplayName");
            lResp.RadioID = param.GetPropertyValue("RadioID");
            lResp.PictureGUID = param.GetPropertyValue("PictureGUID");
            if(!string.IsNullOrEmpty(param.GetPropertyValue("HeartbeatInterval")))
            {
                lResp.HeartbeatInterval = int.Parse(param.GetPropertyValue("HeartbeatInterval"));
            }
            if(!string.IsNullOrEmpty(param.GetPropertyValue("DateTime")))
            {
                // DateTime.Parse uses the current culture, so the accepted text format depends on
                // the machine's settings.
                lResp.LoginDateTime = DateTime.Parse(param.GetPropertyValue("DateTime"));
            }

            return lResp;
        }
        /// <summary>
        /// Both flags are true only for the exact string "1"; "0", "true" or a missing value all
        /// give false.
        /// </summary>
        private IBusinessData Parser_LicenseInfo(IParam param)
        {
            LicenseInfoBusinessData lInfoData = new LicenseInfoBusinessData();
            lInfoData.SetCommandName(param.GetCommandName());
            lInfoData.SetCommandGUID(param.GetCommandGUID());
            lInfoData.ValidDate = param.GetPropertyValue("ValidDate");
            string enableValidDate = param.GetPropertyValue("EnableValidDate");
            bool bEnableValidDate = (enableValidDate == "1") ? true : false;
            lInfoData.EnableValidDate = bEnableValidDate;
            string verity = param.GetPropertyValue("bVeritySuccess");
            bool bVerity = (verity == "1") ? true : false;
            lInfoData.bVeritySuccess = bVerity;

            List<IParamProperty> modulesProperty = param.GetProperty("Modules");
            // Modules are read only when exactly one Modules container exists, and each Module
            // child's own value is appended in order.
            if (modulesProperty.Count == 1)
            {
                List<IParamProperty> modulList = modulesProperty[0].GetChild("Module");
                foreach (IParamProperty modul in modulList)
                {
                    string mname = modul.GetValue();
                    lInfoData.AppendModule(mname);
                }
            }

            return lInfoData;
        }

        /// <summary>
        /// Keep these names in step with the case labels in Parser, which handles exactly these
        /// four.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            List<string> lst = new List<string>();
            lst.AddRange(new string[] { 
                "Login Response",
                "Logout Response",
                "KickOut",
                "License Info"
            });
            return lst;
        }



    }
}
