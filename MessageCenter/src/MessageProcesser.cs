/*
 * Runs a thread pool that hands queued messages to IMessageProcess handlers. Messages go either to
 * one shared queue, drained by any general worker, or to one of four per-module queues, each
 * drained by a single dedicated worker so one handler's messages are handled in order. Start must
 * be called before anything is processed; it creates the workers and a one-second timer that adds
 * workers when most are busy. Dispose stops the timer and queues stop messages that end the
 * workers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace MessageCenter
{
    public class MessageProcesser
    {
        /// <summary>
        /// Command name used as a stop marker; Run ends its worker when it dequeues a message with
        /// this CommandName.
        /// </summary>
        private const string KillThread = "KillThread";
        /// <summary>
        /// Number of dedicated queues and workers; workers with index 1 to 4 drain
        /// _mapMessageQueue[0] to [3], so only four of its eight queues are used.
        /// </summary>
        private const int QUEUETHREADCOUNT = 4;
        /// <summary>
        /// Shared instance returned by GetInstance; the constructor raises its minimum of 2 to 6
        /// and keeps 40 as the maximum.
        /// </summary>
        private static MessageProcesser _messageProcesser = new MessageProcesser(2, 40);
        private int _minThread;
        private int _maxThread;
        private ArrayList _threads = new ArrayList();
        private bool _bstart;
        /// <summary>
        /// Workers currently inside OnMessageProcess; changed with Interlocked because OnTimer
        /// reads it from another thread.
        /// </summary>
        private int _busyThreadCount;
        private System.Threading.Timer _timer;

        private MessageQueue _messageQueue;
        private MessageQueue[] _mapMessageQueue;
        private object _lock = new object();
        /// <summary>
        /// Maps a handler's hash code to its dedicated queue index; entries are never removed.
        /// </summary>
        private Dictionary<int, int> _mapModule = new Dictionary<int, int>();
        private string className = "MessageCenter.MessageProcesser.";

        public MessageProcesser(int minThread,int maxThread)
        {
            _minThread = minThread;

            // Example: minThread 2 is below 4, so it becomes 6, leaving two shared-queue workers
            // after the four dedicated ones; 4 or 5 pass unchanged.
            if (_minThread < MessageProcesser.QUEUETHREADCOUNT)
            {
                _minThread = MessageProcesser.QUEUETHREADCOUNT + 2;
            }

            _maxThread = maxThread;

            // Keeps room for at least four added workers: with min 6 and max 8, max becomes 10.
            if (_maxThread < (_minThread + MessageProcesser.QUEUETHREADCOUNT))
            {
                _maxThread = _minThread + MessageProcesser.QUEUETHREADCOUNT;
            }

            _bstart = false;
            _busyThreadCount = 0;
            _messageQueue = new MessageQueue();
            this._mapMessageQueue = new MessageQueue[] { new MessageQueue(), new MessageQueue(), new MessageQueue(), new MessageQueue(), new MessageQueue(), new MessageQueue(), new MessageQueue(), new MessageQueue() };
        }

        public void PushMessage(IMessageProcess messageProcess, SegMessage segMsg, bool bNeedQueue= false)
        {
            try
            {
                if (messageProcess == null)
                {
                    return;
                }
                // The handler's hash code overwrites ModelCode and is the module key, so every
                // message from one handler instance lands in the same dedicated queue.
                segMsg.ModelCode = messageProcess.GetHashCode();
                //象后台消息处理消息以前这种全都进公用队列
                if (bNeedQueue == false)
                {
                    _messageQueue.PushMessage(new MessageNode(messageProcess,segMsg));
                }
                else
                {
                    lock (_lock)
                    {
                        int queueIndex = 0;
                        if (this._mapModule.ContainsKey(segMsg.ModelCode))
                        {
                            queueIndex = this._mapModule[segMsg.ModelCode];
                        }
                        else
                        {
                            // Assigns queues round-robin by first appearance: the first new module
                            // gets queue 0, the fifth wraps back to 0.
                            queueIndex = this._mapModule.Count % MessageProcesser.QUEUETHREADCOUNT;
                            this._mapModule.Add(segMsg.ModelCode, queueIndex);
                        }
                        this._mapMessageQueue[queueIndex].PushMessage(new MessageNode(messageProcess, segMsg ));
                    }
                }
            }
            catch (Exception exp)
            {
                LogCore.LogFileSimple.Log(className, "PushMessage", exp.Message + exp.StackTrace);
            }
        }

        public static MessageProcesser GetInstance
        {
            get
            {
                return _messageProcesser;
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                // Repeated calls return here, so workers and the timer are created once.
                if (_bstart == true)
                {
                    return;
                }

                _bstart = true;
                //开始就创建几个热点线程
                for (int i = 0; i < _minThread; ++i)
                {
                    Thread t = new Thread(Run);
                    // The index is 1-based; Run treats 1 to 4 as dedicated-queue workers.
                    t.Start(i+1);
                    _threads.Add(t);
                }

                //定时增减工作线程
                TimerCallback time = new TimerCallback(OnTimer);
                // Due time 0 makes the first check run at once, then every second.
                _timer = new System.Threading.Timer(time, this, 0, 1000);
            }
        }

        private void OnTimer(object state)
        {
            lock (_lock)
            {
                {
                    //繁忙线程比例达到总线程75%时会动态生成一批线程
                    int busyCount = _busyThreadCount;
                    // Example: with 6 workers the limit is (int)4.5 = 4, so growth needs 5 or more
                    // busy; dedicated workers count toward busy too.
                    if ((busyCount > (int)(((float)_threads.Count) * 0.75)) && (_threads.Count < _maxThread))
                    {
                        //最多生成10个线程创建成功再次循环检查，不足时继续创建需要的线程数达到一批最多10个等待下一次循环检查线程情况
                        for (int i = 0; i < 10; ++i)//每次循环最多10个线程
                        {
                            if (_threads.Count < _maxThread)
                            {
                                Thread t = new Thread(Run);
                                _threads.Add(t);
                                // The worker is added before Start, so its index is the new count,
                                // above 4 for every grown worker, and it serves the shared queue.
                                t.Start(_threads.Count);
                            }
                        }
                    }
                }
            }
        }

        private void Run(object index)
        {
            try
            {
                while (true)
                {
                    MessageNode node = null;
                    bool bSelfQueue = false;
                    // Start passed a boxed int, so this parses it back.
                    int indexInt = int.Parse(index.ToString());
                    if (indexInt < MessageProcesser.QUEUETHREADCOUNT + 1)
                    {
                        bSelfQueue = true;
                    }
                    if (bSelfQueue)
                    {
                        node = this._mapMessageQueue[indexInt - 1].GetMessage(0x0FFFFFFF);
                    }
                    else
                    {
                        node = _messageQueue.GetMessage(0x0FFFFFFF);//干活前先取出任务一直等待直到有任务干
                    }
                    // A null result just loops back to wait again.
                    if (node != null)
                    {
                        // Any message with this command name stops the worker, including one
                        // pushed through PushMessage.
                        if (node.SegMessage.CommandName == MessageProcesser.KillThread)
                        {
                            //退出队列
                            break;
                        }
                        Interlocked.Increment(ref _busyThreadCount);
                        try
                        {
                            node.MessageProcess.OnMessageProcess(node.SegMessage);
                        }
                        catch (Exception exp1)
                        {
                            LogCore.LogFileSimple.Log(className, "node.MessageProcess.OnMessageProcess", exp1.Message + exp1.StackTrace + index.ToString());
                        }
                        // Reached even when the handler throws, because the inner catch absorbs
                        // it, so the busy count stays balanced.
                        Interlocked.Decrement(ref _busyThreadCount);
                    }
                }
            }
            catch (Exception exp)
            {
                LogCore.LogFileSimple.Log(className, "Run", exp.Message + exp.StackTrace + index.ToString());
            }
        }

        public void Dispose()
        {
            try
            {
                lock (_lock)
                {
                    // The timer is stopped before stop messages are queued, and the held lock also
                    // keeps a running OnTimer from adding workers meanwhile.
                    _timer.Dispose();
                    Thread.Sleep(1000);
                    if (_threads != null)
                    {
                        // One stop message per created worker goes to the shared queue; each
                        // dedicated queue then gets its own below.
                        for (int i = 0; i < _threads.Count; ++i)
                        {
                            MessageNode node = new MessageNode(null, new SegMessage(MessageProcesser.KillThread, null));
                            _messageQueue.PushMessage(node);
                        }
                    }
                    for (int i = 0; i < MessageProcesser.QUEUETHREADCOUNT; ++i)
                    {
                        MessageNode node = new MessageNode(null, new SegMessage(MessageProcesser.KillThread, null));
                        _mapMessageQueue[i].PushMessage(node);
                    }
                }
            }
            catch (Exception exp)
            {
                LogCore.LogFileSimple.Log(className, "Dispose", exp.Message + exp.StackTrace);
            }
        }

        ~MessageProcesser()
        {
            // Finalization runs the same shutdown as an explicit Dispose.
            Dispose();
        }
    }
}
