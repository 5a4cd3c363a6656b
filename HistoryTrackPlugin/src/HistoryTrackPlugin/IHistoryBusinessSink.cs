/*
 * Declares the callbacks that history-track code receives: map switches, GPS record query
 * responses, equipment selection, socket disconnects, language and plugin switches, GPS data
 * export progress and cancel, and patrol line show, remove and sync.
 */
using BusinessCenter;

namespace HistoryTrackPlugin
{
    public interface IHistoryBusinessSink
    {
        void OnSwitchMap(string mapName);
        void OnGpsRecordQueryResponse(GPSRecordQueryResponseBusinessData gpsRecord);
     
        void OnSetEquipment(string radioGuid);
        void OnSockerDisconnect();
        
        void OnLanguageChange();
        void OnSwitchPlugin();

        void OnExportGpsData(ExportParameter parameter);
        void OnExportGpsDataEnd();
        void FileIsBusy();
        void OnCancelExport();

        void ShowLine(string lineGuid);

        void RemoveLine(string lineGuid);

        void SynchronismLine(PatrolLineLocationMapCenter mapCenter);
    }
}
