/*
 * Translates between named business commands and protocol parameters in both directions through
 * two lookup tables keyed by command name. Outgoing data goes through GetNetBuffer, which picks a
 * builder from DataCenterNetBuffer by the data's command name. Incoming parameters go through
 * Parser, which picks a parser from DataCenterParserXML the same way. Both tables are filled once
 * in the constructor, and both methods return null instead of throwing. GetSurpportCommand reports
 * a separately written list of command names rather than reading the tables.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;

namespace DataCenter
{
    public class DataCenterStack : IProtocalStack
    {

        /// <summary>
        /// Maps an outgoing command name to the function that turns business data into a protocol
        /// parameter. Several names map to the same builder, which is why the command name is
        /// passed as the first argument.
        /// </summary>
        Dictionary<string, Func<string, IBusinessData, IParam>> _NetBufferList =
        new Dictionary<string, Func<string, IBusinessData, IParam>>();

        /// <summary>
        /// Maps an incoming command name to the function that turns a received parameter into
        /// business data. The parser receives only the parameter, which also carries the command
        /// name.
        /// </summary>
        Dictionary<string, Func<IParam, IBusinessData>> _ParserCommandList =
        new Dictionary<string, Func<IParam, IBusinessData>>();

        /// <summary>
        /// Both tables are filled here and the shown code never changes them afterwards, so later
        /// calls only read them. Dictionary.Add throws ArgumentException on a repeated key, so a
        /// duplicate name in either registration method makes construction fail. That failure also
        /// stops DataCenterSink, which creates this stack in a field initializer.
        /// </summary>
        public DataCenterStack()
        {
            RegisterNetBuffer();
            RegisterParserCommand();
        }

        /// <summary>
        /// Each name here must match exactly the string returned by IBusinessData.GetCommandName
        /// for that request, or GetNetBuffer returns null.
        /// </summary>
        private void RegisterNetBuffer()
        {
            // All ten list and query requests share one builder. For example, GetNetBuffer for
            // "Device List Request" calls GetNetBuffer_MailServerQuery("Device List Request",
            // data), so the builder only learns which request it is building from that first
            // argument.
            _NetBufferList.Add("Master Radio List Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Group List Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("MuteGroup List Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Logic Group List Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Device List Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Account List Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Logic Group relationship Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Online Dispatcher Request", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("AudioLink Query", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);
            _NetBufferList.Add("Mail Server Query", DataCenterNetBuffer.GetNetBuffer_MailServerQuery);

            // Each picture command has its own builder.
            _NetBufferList.Add("Upload Picture", DataCenterNetBuffer.GetNetBuffer_UploadPicture);
            _NetBufferList.Add("Download Picture Request", DataCenterNetBuffer.GetNetBuffer_DownloadPictureRequest);
            _NetBufferList.Add("Delete Picture", DataCenterNetBuffer.GetNetBuffer_DeletePicture);

            //master radio
            _NetBufferList.Add("Update Master Radio", DataCenterNetBuffer.GetNetBuffer_UpdateMaster);
        
            //device
            _NetBufferList.Add("Add Device", DataCenterNetBuffer.GetNetBuffer_AddDevice);
            // "Update Device" reuses the add-device builder, so it runs
            // GetNetBuffer_AddDevice("Update Device", data). Any change to that builder affects
            // both commands.
            _NetBufferList.Add("Update Device", DataCenterNetBuffer.GetNetBuffer_AddDevice);

            _NetBufferList.Add("Delete Device", DataCenterNetBuffer.GetNetBuffer_DeleteDevice);

            //account
            _NetBufferList.Add("Update Account Password", DataCenterNetBuffer.GetNetBuffer_ModifyUserPwd);
            _NetBufferList.Add("Update Account CallID", DataCenterNetBuffer.GetNetBuffer_ModifyCallID);
            _NetBufferList.Add("Add Account", DataCenterNetBuffer.GetNetBuffer_AddAccount);
            _NetBufferList.Add("Update Account", DataCenterNetBuffer.GetNetBuffer_UpdateAccount);
            _NetBufferList.Add("Delete Account", DataCenterNetBuffer.GetNetBuffer_DeleteAccount);

            //group
            _NetBufferList.Add("Add Group", DataCenterNetBuffer.GetNetBuffer_AddGroup);
            _NetBufferList.Add("Update Group", DataCenterNetBuffer.GetNetBuffer_UpdateGroup);
            _NetBufferList.Add("Delete Group", DataCenterNetBuffer.GetNetBuffer_DeleteGroup);

            _NetBufferList.Add("Add MuteGroup", DataCenterNetBuffer.GetNetBuffer_AddMuteGroup);
            _NetBufferList.Add("Update MuteGroup", DataCenterNetBuffer.GetNetBuffer_UpdateMuteGroup);
            _NetBufferList.Add("Delete MuteGroup", DataCenterNetBuffer.GetNetBuffer_DeleteMuteGroup);

            _NetBufferList.Add("Add Logic Group", DataCenterNetBuffer.GetNetBuffer_AddLogicGroup);
            _NetBufferList.Add("Update Logic Group", DataCenterNetBuffer.GetNetBuffer_UpdateLogicGroup);
            _NetBufferList.Add("Delete Logic Group", DataCenterNetBuffer.GetNetBuffer_DeleteLogicGroup);

            _NetBufferList.Add("Add Logic Group relationship", DataCenterNetBuffer.GetNetBuffer_AddLogicGrouprelationship);
            _NetBufferList.Add("Delete Logic Group relationship", DataCenterNetBuffer.GetNetBuffer_DeleteLogicGrouprelationship);
            _NetBufferList.Add("Update Logic Group relationship", DataCenterNetBuffer.GetNetBuffer_UpdateLogicGrouprelationship);
  

            //audio link
            _NetBufferList.Add("Add AudioLink", DataCenterNetBuffer.GetNetBuffer_AddAudioLink);
            _NetBufferList.Add("Update AudioLink", DataCenterNetBuffer.GetNetBuffer_UpdateAudioLink);
            _NetBufferList.Add("Delete AudioLink", DataCenterNetBuffer.GetNetBuffer_DeleteAudioLink);
        
        	_NetBufferList.Add("AudioLink Active Status", DataCenterNetBuffer.GetNetBuffer_AudioLinkActiveStatus);

        	// Three mail-server commands share the update builder and are told apart only by the
        	// command name passed in.
        	_NetBufferList.Add("Update Mail Server", DataCenterNetBuffer.GetNetBuffer_updateMailServer);
        	_NetBufferList.Add("Mail Server Sending Test Request", DataCenterNetBuffer.GetNetBuffer_updateMailServer);
        	_NetBufferList.Add("Mail Server Receiving Test Request", DataCenterNetBuffer.GetNetBuffer_updateMailServer);
        	
			//time message
			_NetBufferList.Add("Time Message Query", DataCenterNetBuffer.GetNetBuffer_TimeMessageQuery);
			_NetBufferList.Add("Add Time Message", DataCenterNetBuffer.GetNetBuffer_AddTimeMessage);
			_NetBufferList.Add("Update Time Message", DataCenterNetBuffer.GetNetBuffer_UpdateTimeMessage);
			_NetBufferList.Add("Delete Time Message", DataCenterNetBuffer.GetNetBuffer_DeleteTimeMessage);
			
			//telemetry
			_NetBufferList.Add("Telemetry List Query", DataCenterNetBuffer.GetNetBuffer_TelemetryListQuery);
			_NetBufferList.Add("Add Telemetry", DataCenterNetBuffer.GetNetBuffer_AddTelemetry);
			_NetBufferList.Add("Update Telemetry", DataCenterNetBuffer.GetNetBuffer_UpdateTelemetry);
			_NetBufferList.Add("Delete Telemetry", DataCenterNetBuffer.GetNetBuffer_DeleteTelemetry);
			
			
			//encryption
			_NetBufferList.Add("Encrypt Key List Request",       DataCenterNetBuffer.GetNetBuffer_EncryptListRequest);
			_NetBufferList.Add("Add Encrypt Key",     DataCenterNetBuffer.GetNetBuffer_AddEncrypt);
			_NetBufferList.Add("Update Encrypt Key",  DataCenterNetBuffer.GetNetBuffer_UpdateEncrypt);
			_NetBufferList.Add("Delete Encrypt Key",  DataCenterNetBuffer.GetNetBuffer_DeleteEncypt);
			
			
        }

        /// <summary>
        /// Some names, such as "Add Group" or "Update AudioLink", appear in both tables. The same
        /// name is built by a NetBuffer function when sent and read by a parser when received, and
        /// the two tables are looked up independently.
        /// </summary>
        private void RegisterParserCommand()
        {
            _ParserCommandList.Add("Group Edit Acknowledge", DataCenterParserXML.Parser_GroupEditAcknowledge);
            _ParserCommandList.Add("MuteGroup Edit Acknowledge", DataCenterParserXML.Parser_MuteGroupEditAcknowledge);
            _ParserCommandList.Add("Logic Group Edit Acknowledge", DataCenterParserXML.Parser_LogicGroupEditAcknowledge);
            _ParserCommandList.Add("Master Radio Update Acknowledge", DataCenterParserXML.Parser_MasterRadioUpdateAcknowledge);
            _ParserCommandList.Add("Account Edit Acknowledge", DataCenterParserXML.Parser_AccountEditAcknowledge);
            _ParserCommandList.Add("Device Edit Acknowledge", DataCenterParserXML.Parser_DeviceEditAcknowledge);

            _ParserCommandList.Add("Download Picture Response", DataCenterParserXML.Parser_DownloadPictureResponse);
            _ParserCommandList.Add("Upload Picture Response", DataCenterParserXML.Parser_UploadPictureResponse);
            _ParserCommandList.Add("Logic Group relationship Edit Acknowledge", DataCenterParserXML.Parser_LogicGrouprelationshipEditAcknowledge);

            _ParserCommandList.Add("AudioLink Edit Acknowledge", DataCenterParserXML.Parser_AudioLinkEditAcknowledge);
            _ParserCommandList.Add("AudioLink Query Response", DataCenterParserXML.Parser_AudioLinkQueryResponse);

            // AudioLink add, delete and update also arrive as incoming messages, so they have
            // parsers as well as builders.
            _ParserCommandList.Add("Add AudioLink", DataCenterParserXML.Parser_AddAudioLink);
            _ParserCommandList.Add("Delete AudioLink", DataCenterParserXML.Parser_DeleteAudioLink);
            _ParserCommandList.Add("Update AudioLink", DataCenterParserXML.Parser_UpdateAudioLink);
            
        	_ParserCommandList.Add("AudioLink Active Status", DataCenterParserXML.Parser_AudioLinkActiveStatus);

			//time message
			_ParserCommandList.Add("Time Message Edit Acknowledge", DataCenterParserXML.Parser_TimeMessageEditAcknowledge);
			_ParserCommandList.Add("Time Message Query Response", DataCenterParserXML.Parser_TimeMessageQueryResponse);
			_ParserCommandList.Add("Add Time Message", DataCenterParserXML.Parser_AddTimeMessage);
			_ParserCommandList.Add("Delete Time Message", DataCenterParserXML.Parser_DeleteTimeMessage);
			// An incoming "Update Time Message" is read by the add parser, so updates and
			// additions are parsed the same way.
			_ParserCommandList.Add("Update Time Message", DataCenterParserXML.Parser_AddTimeMessage);
			
			//telemetry
			_ParserCommandList.Add("Telemetry Edit Acknowledge", DataCenterParserXML.Parser_TelemetryEditAcknowledge);
			_ParserCommandList.Add("Telemetry List Query Response", DataCenterParserXML.Parser_TelemetryListQueryResponse);
			_ParserCommandList.Add("Add Telemetry", DataCenterParserXML.Parser_AddTelemetry);
			_ParserCommandList.Add("Delete Telemetry", DataCenterParserXML.Parser_DeleteTelemetry);
			// As with time messages, an incoming telemetry update is read by the add parser.
			_ParserCommandList.Add("Update Telemetry", DataCenterParserXML.Parser_AddTelemetry);
			
			//Encryption
			_ParserCommandList.Add("Encrypt Key Acknowledge", DataCenterParserXML.Parser_EncryptKeyAcknowledge);
			_ParserCommandList.Add("Encrypt Key List Response", DataCenterParserXML.Parser_EncryptListResponse);
			_ParserCommandList.Add("Add Encrypt Key", DataCenterParserXML.Parser_AddEncrypt);
			_ParserCommandList.Add("Delete Encrypt Key", DataCenterParserXML.Parser_DeleteEncypt);
			_ParserCommandList.Add("Update Encrypt Key", DataCenterParserXML.Parser_UpdateEncrypt);
			
			//mail server
			_ParserCommandList.Add("Mail Server Command Acknowledge", DataCenterParserXML.Parser_MailServerCommandAcknowledge);
			// An incoming "Update Mail Server" is read by the query-response parser, so it is
			// parsed in the same shape as a query result.
			_ParserCommandList.Add("Update Mail Server", DataCenterParserXML.Parser_MailServerQueryResponse);
			_ParserCommandList.Add("Mail Server Query Response", DataCenterParserXML.Parser_MailServerQueryResponse);
			

            //list
        	_ParserCommandList.Add("Master Radio List", DataCenterParserXML.Parser_MasterRadioList);
            _ParserCommandList.Add("Group List", DataCenterParserXML.Parser_GroupList);
            _ParserCommandList.Add("MuteGroup List", DataCenterParserXML.Parser_MuteGroupList);
            _ParserCommandList.Add("Logic Group List", DataCenterParserXML.Parser_LogicGroupList);
            _ParserCommandList.Add("Device List", DataCenterParserXML.Parser_DeviceList);
            _ParserCommandList.Add("Account List", DataCenterParserXML.Parser_AccountList);

            _ParserCommandList.Add("Online Dispatcher List", DataCenterParserXML.Parser_OnlineDispatcherList);

            _ParserCommandList.Add("Logic Group relationship List", DataCenterParserXML.Parser_LogicGrouprelationshipList);
            _ParserCommandList.Add("Add Logic Group relationship", DataCenterParserXML.Parser_AddLogicGrouprelationship);
            _ParserCommandList.Add("Update Logic Group relationship", DataCenterParserXML.Parser_UpdateLogicGrouprelationship);
            _ParserCommandList.Add("Delete Logic Group relationship", DataCenterParserXML.Parser_DeleteLogicGrouprelationship);

            //group
            _ParserCommandList.Add("Add Group", DataCenterParserXML.Parser_AddGroup);
            _ParserCommandList.Add("Delete Group", DataCenterParserXML.Parser_DeleteGroup);
            _ParserCommandList.Add("Update Group", DataCenterParserXML.Parser_UpdateGroup);

            _ParserCommandList.Add("Add MuteGroup", DataCenterParserXML.Parser_AddMuteGroup);
            _ParserCommandList.Add("Delete MuteGroup", DataCenterParserXML.Parser_DeleteMuteGroup);
            _ParserCommandList.Add("Update MuteGroup", DataCenterParserXML.Parser_UpdateMuteGroup);

            _ParserCommandList.Add("Add Logic Group", DataCenterParserXML.Parser_AddLogicGroup);
            _ParserCommandList.Add("Delete Logic Group", DataCenterParserXML.Parser_DeleteLogicGroup);
            _ParserCommandList.Add("Update Logic Group", DataCenterParserXML.Parser_UpdateLogicGroup);

            _ParserCommandList.Add("Add Account", DataCenterParserXML.Parser_AddAccount);
            _ParserCommandList.Add("Delete Account", DataCenterParserXML.Parser_DeleteAccount);
            _ParserCommandList.Add("Update Account", DataCenterParserXML.Parser_UpdateAccount);

            _ParserCommandList.Add("Add Device", DataCenterParserXML.Parser_AddDevice);
            _ParserCommandList.Add("Delete Device", DataCenterParserXML.Parser_DeleteDevice);
            // An incoming device update is read by the add-device parser, matching the shared
            // builder on the outgoing side.
            _ParserCommandList.Add("Update Device", DataCenterParserXML.Parser_AddDevice);

            // Adding and updating a master radio share one parser.
            _ParserCommandList.Add("Add Master Radio", DataCenterParserXML.Parser_UpdateMasterRadio);
            _ParserCommandList.Add("Update Master Radio", DataCenterParserXML.Parser_UpdateMasterRadio);
            _ParserCommandList.Add("Delete Master Radio", DataCenterParserXML.Parser_DeleteMasterRadio);
        	_ParserCommandList.Add("Emergency Alarm List", DataCenterParserXML.Parser_EmergencyAlarmList);
			
        }

        /// <summary>
        /// Builds the protocol parameter for pData by looking up its command name in the outgoing
        /// table and calling that builder with the name and the data. It returns null for null
        /// input, for an unregistered name, or when anything inside throws, and callers see the
        /// same null in all three cases.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                if (pData == null)
                {
                    return null;
                }


                // The lookup is exact and case-sensitive because the dictionary uses the default
                // string comparer. For example, "device list request" finds no entry and yields
                // null.
                string commandName = pData.GetCommandName();
                if (_NetBufferList.ContainsKey(commandName))
                {
                    Func<string, IBusinessData, IParam> fun = _NetBufferList[commandName];

                    // The command name is passed through so that shared builders, such as the one
                    // used by all list requests, can tell which request they are serving.
                    return fun(commandName, pData);
                }

                // Unregistered names are not treated as errors and are not logged.
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions from GetCommandName or from the builder are logged through the
                // BusinessCenter singleton with message and stack trace, then swallowed.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DataCenterStatck.Parser()", 0, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Turns a received parameter into business data by looking up the parameter's command name
        /// in the incoming table. It returns null for null input, an unregistered name, or any
        /// exception, the same way GetNetBuffer does.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                if (param == null)
                {
                    return null;
                }

                // The match is exact and case-sensitive, as in GetNetBuffer.
                string commandName = param.GetCommandName();
                if (_ParserCommandList.ContainsKey(commandName))
                {
                    Func<IParam, IBusinessData> fun = _ParserCommandList[commandName];

                    // Unlike outgoing builders, parsers get only the parameter. A parser shared by
                    // several names, such as the add-time-message parser, must read the name from
                    // the parameter if it needs it.
                    return fun(param);
                }


                // Unregistered incoming names are silently ignored.
                return null;
            }
            catch (Exception ex)
            {
                // Failures inside a parser are logged with message and stack trace, and the caller
                // only receives null.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DataCenterStatck.Parser()", 0, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns a new list on each call, filled from a fixed literal array rather than from the
        /// two tables. The list and the tables can therefore differ: "Master of Account Query" has
        /// no entry in either table, and "Group List Request" does not appear here. Adding a
        /// command means updating this list as well as the relevant table.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            List<string> commandList = new List<string>();

            // AddRange keeps duplicates and order, so a name written twice in the array, like
            // "Update Logic Group relationship", appears twice in the result.
            commandList.AddRange(
                new string[]{   "Master Radio List",
                                "Group List",
                                "MuteGroup List",
                                "Logic Group List",
                                "Device List",
                                "Account List",
                                "Add Account",
                                "Delete Account",
                                "Update Account",
                                "Master of Account Query",
                                "Master of Account",
                                "Update Master List of Account",
                                "Account Edit Acknowledge",
                                "Add Master Radio",
                                "Delete Master Radio",
                                "Update Master Radio",
                                "Master Radio Update Acknowledge",
                                "Add Group",
                                "Delete Group",
                                "Update Group",
                                "Group Edit Acknowledge",
                                "Add Device",
                                "Delete Device",
                                "Update Device",
                                "Device Edit Acknowledge",
                                "Add Logic Group",
                                "Delete Logic Group",
                                "Update Logic Group",
                                "Add MuteGroup",
                                "Delete MuteGroup",
                                "Update MuteGroup",
                                "MuteGroup Edit Acknowledge",
                                "Update Logic Group relationship",
                                "Update Password Of Account",
                                "Online Dispatcher List",
                                "Logic Group Edit Acknowledge",
                                "Upload Picture",
                                "Download Picture Request",
                                "Upload Picture Response",
                                "Download Picture Response",
                                "Delete Picture",
                                "Delete Picture Response",
                                "Logic Group relationship List",
                                "Logic Group relationship Edit Acknowledge",
                                "Logic Group relationship Request",
                                "Add Logic Group relationship",
                                "Update Logic Group relationship",
                                "Delete Logic Group relationship",
                                "AudioLink Query",
                                "AudioLink Query Response",
                                "Add AudioLink",
                                "Update AudioLink",
                                "Delete AudioLink",
                                "AudioLink Edit Acknowledge",
                                "AudioLink Active Status",
                                "Add Time Message",
                                "Delete Time Message",
                                "Time Message Edit Acknowledge",
                                "Time Message Query",
                                "Time Message Query Response",
                                "Update Time Message",
                                "Add Telemetry",
                                "Delete Telemetry",
                                "Telemetry Edit Acknowledge",
                                "Telemetry List Query",
                                "Telemetry List Query Response",
                                "Update Telemetry",
                                "Mail Server Query",
                                "Mail Server Query Response",
                                "Update Mail Server",
                                "Mail Server Command Acknowledge",
                                "Mail Server Sending Test Request",
                                "Mail Server Receiving Test Request",
                                "Emergency Alarm List",
                                "Encrypt Key Acknowledge",
                                "Encrypt Key List Response",
                                "Add Encrypt Key",
                                "Update Encrypt Key",
                                "Delete Encrypt Key"
            });
            // Each caller gets its own list, so changing it does not affect later calls.
            return commandList;
        }
        
        
        
        
        
    }
}
