/*
 * Holds one operation-log entry for the ITelemetry interface: the GUID of its command, its own
 * GUID, a description, a direction and an action code. Values come from either the five-argument
 * constructor or the property setters. The parameterless constructor leaves the strings empty and
 * both numbers at zero.
 */
using System;
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 操作日志类
    /// </summary>
    public class TelemetryClass:ITelemetry
    {
        /// <summary>
        /// Backs the Direction property, and the constructor fills it from its contact argument.
        /// </summary>
        private int _iContact = 0;
        private int _iAction = 0;
        private string _strCmdGuid = string.Empty;
        private string _strTelemetryGuid = string.Empty;
        private string _strDescription = string.Empty;

        public TelemetryClass()
        {
        }

        /// <summary>
        /// The argument order differs from the property order: the two GUIDs come first, then the
        /// description, then contact (stored as Direction) and action.
        /// </summary>
        public TelemetryClass( string cmdGuid,string telemetryGuid,string description,int contact,int action)
        {
            _strCmdGuid = cmdGuid;
            _strTelemetryGuid = telemetryGuid;
            _strDescription = description;
            _iContact = contact;
            _iAction = action;
        }

        //ITelemetry 
        public string CommandGuid
        {
            get
            {
                return _strCmdGuid;
            }
            set
            {
                _strCmdGuid = value;
            }
        }

        public string TelemetryGuid
        {
            get
            {
                return _strTelemetryGuid;
            }
            set
            {
                _strTelemetryGuid = value;
            }
        }

        public string Description
        {
            get
            {
                return _strDescription;
            }
            set
            {
                _strDescription = value;
            }
        }

        public int Direction
        {
            get
            {
                return _iContact;
            }
            set
            {
                _iContact = value;
            }
        }

        public int Action
        {
            get
            {
                return _iAction;
            }
            set
            {
                _iAction = value;
            }
        }

       
        
    }
}
