/*
 * Holds a record volume and a playback volume as two separate integers, both 0 until set. The
 * setters store any int value without range checks.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    public class MasterVolume : IVolume
    {
        //记录音量
        private int _record;

        //回放音量
        private int _playback;
       
        public MasterVolume()
        {
        }


        //获取记录
        public int GetRecord()
        {   
            return _record;
        }

        //设置记录
        public void SetRecord(int record)
        {
            _record = record;
        }

        //获取回放
        public int GetPlayback()
        {  
            return _playback;
        }

        //设置回放
        public void SetPlayback(int playback)
        {
            _playback = playback;
        }
    }
}
