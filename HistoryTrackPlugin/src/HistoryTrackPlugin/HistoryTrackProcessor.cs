/*
 * Receives business data, wraps each item as a SegMessage keyed by its command name, and queues it
 * with MessageProcesser. When OnMessageProcess is called with a message, the name picks a handler
 * from the table built in the constructor. Each handler casts the payload to the type it expects,
 * skips a payload of any other type, and forwards it to the history sink. That sink comes from
 * SetHistoryBusinessSink and must be set before any message is handled. A command name with no
 * handler is dropped without effect.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using MessageCenter;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// Turns incoming business data into queued messages, then sends each one by command name to a
    /// handler that passes it to the history sink.
    /// </summary>
    public class HistoryTrackProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// This stays null until SetHistoryBusinessSink is called. A message handled before then
        /// throws inside its handler, and OnMessageProcess swallows that exception.
        /// </summary>
        private IHistoryBusinessSink _pHistoryBusinessSink = null;
        /// <summary>
        /// Maps a command name to its handler. Keys are compared exactly, so spellings such as
        /// HistoryThrackExportedEnd must match what senders put in GetCommandName.
        /// </summary>
        private Dictionary<string, Func<SegMessage, bool>> _messageProcessorList = new Dictionary<string, Func<SegMessage, bool>>();

        public HistoryTrackProcessor()
        {
            // Dictionary.Add throws on a duplicate key, so each command name can be registered
            // only once.
            _messageProcessorList.Add("GPS Record Query Response", MessageProcess_GPSRecordQueryResponse);
            _messageProcessorList.Add("GPSSwitchMap", MessageProcess_GPSSwitchMap);
            _messageProcessorList.Add("TrackingHistory", MessageProcess_TrackingHistory);
            _messageProcessorList.Add("SocketDisconnect", MessageProcess_SocketDisconnect);
            _messageProcessorList.Add("LanguageChange", MessageProcess_LanguageChange);
            _messageProcessorList.Add("SwitchPlugin", MessageProcess_SwitchPlugin);
            _messageProcessorList.Add("HistoryTrackBingExporting", MessageProcess_HistoryTrackBingExporting);
            _messageProcessorList.Add("HistoryThrackExportedEnd", MessageProcess_HistoryTrackExportedEnd);
            _messageProcessorList.Add("HistoryThrackFileIsBusy", MessageProcess_HistoryTrackFileIsBusy);
            _messageProcessorList.Add("HistoryTrackCancelExport", MessageProcess_HistoryTrackCancelExport);
            _messageProcessorList.Add("PatrolLocationMapCenter", MessageProcess_PatrolLocationMapCenter);
        }

        public void SetHistoryBusinessSink(IHistoryBusinessSink pSink)
        {
            _pHistoryBusinessSink = pSink;
        }

        public void ProcessBusinessData(IBusinessData pData)
        {
            if (pData != null)
            {
                string commandName = pData.GetCommandName();
                SegMessage pMessage = new SegMessage(commandName, pData);
                // Own queue: the pieces of a query's answer are handled in the order they came.
                MessageProcesser.GetInstance.PushMessage(this, pMessage, true);
            }
        }

        public void OnMessageProcess(SegMessage message)
        {
            // Any exception from a handler or the sink is caught and discarded, so it never
            // reaches the caller. The handlers' bool result is not read.
            try
            {
                string commandName = message.CommandName;
                if (_messageProcessorList.ContainsKey(commandName))
                {
                    Func<SegMessage, bool> func = _messageProcessorList[commandName];
                    func(message);
                }
            }
            catch
            {
            }
        }

        private bool MessageProcess_GPSRecordQueryResponse(SegMessage message)
        {
            GPSRecordQueryResponseBusinessData gpsRecord = message.Message as GPSRecordQueryResponseBusinessData;
            if (gpsRecord != null)
            {
                _pHistoryBusinessSink.OnGpsRecordQueryResponse(gpsRecord);
            }
            // Every handler returns true, whether or not the payload had the expected type.
            return true;
        }

        private bool MessageProcess_GPSSwitchMap(SegMessage message)
        {
            GPSSwitchMapBusinessData gpsSwitchMap = message.Message as GPSSwitchMapBusinessData;
            if (gpsSwitchMap != null)
            {
                _pHistoryBusinessSink.OnSwitchMap(gpsSwitchMap.mapName);
            }
            return true;
        }

        /// <summary>
        /// The resource tree's "tracking history" menu: the radio goes into the query panel.
        /// </summary>
        private bool MessageProcess_TrackingHistory(SegMessage message)
        {
            TrackingHistoryBusinessData trackingHistory = message.Message as TrackingHistoryBusinessData;
            if (trackingHistory != null)
            {
                _pHistoryBusinessSink.OnSetEquipment(trackingHistory.EquipmentGUID);
            }
            return true;
        }

        /// <summary>
        /// No payload is read here; the command name alone triggers the sink call.
        /// </summary>
        private bool MessageProcess_SocketDisconnect(SegMessage message)
        {
            _pHistoryBusinessSink.OnSockerDisconnect();
            return true;
        }

        private bool MessageProcess_LanguageChange(SegMessage message)
        {
            _pHistoryBusinessSink.OnLanguageChange();
            return true;
        }

        /// <summary>
        /// A switch message with any other sort number, or with no SwitchPluginBusinessData
        /// payload, is ignored.
        /// </summary>
        private bool MessageProcess_SwitchPlugin(SegMessage message)
        {
            SwitchPluginBusinessData switchPluginBusinessData = message.Message as SwitchPluginBusinessData;
            // 5 is this plug-in's sort number.
            if (switchPluginBusinessData != null && switchPluginBusinessData.pluginSortNum == 5)
            {
                _pHistoryBusinessSink.OnSwitchPlugin();
            }
            return true;
        }

        private bool MessageProcess_HistoryTrackBingExporting(SegMessage message)
        {
            PlayGPSTrackingRecord record = message.Message as PlayGPSTrackingRecord;
            if (record != null)
            {
                // Copies only the export menu choice and the distance from the playback record
                // into a new ExportParameter for the sink.
                _pHistoryBusinessSink.OnExportGpsData(new ExportParameter { MenuItem = record.ExportMenuItem, Distance = record.Distance });
            }
            return true;
        }

        private bool MessageProcess_HistoryTrackExportedEnd(SegMessage message)
        {
            _pHistoryBusinessSink.OnExportGpsDataEnd();
            return true;
        }

        private bool MessageProcess_HistoryTrackFileIsBusy(SegMessage message)
        {
            _pHistoryBusinessSink.FileIsBusy();
            return true;
        }

        private bool MessageProcess_HistoryTrackCancelExport(SegMessage message)
        {
            _pHistoryBusinessSink.OnCancelExport();
            return true;
        }

        private bool MessageProcess_PatrolLocationMapCenter(SegMessage message)
        {
            PatrolLineLocationMapCenter patrol = message.Message as PatrolLineLocationMapCenter;
            if (patrol != null)
            {
                _pHistoryBusinessSink.SynchronismLine(patrol);
            }
            return true;
        }
    }
}
