/*
 * Holds integer record and playback values through get and set pairs.
 */
namespace BasicDataContainer
{
    public interface IVolume
    {
        int GetRecord();

        void SetRecord(int record);

        int GetPlayback();

        void SetPlayback(int playback);
    }
}
