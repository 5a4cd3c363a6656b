/*
 * MessageNode pairs a handler with the message it should process, and MessageQueue is a FIFO of
 * these nodes shared between producer threads and a consumer thread. PushMessage enqueues a node
 * and releases the semaphore once, so the semaphore count follows the number of queued nodes.
 * GetMessage waits on that semaphore, then dequeues under the same lock that PushMessage uses.
 * Both methods catch and log exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using LogCore;

namespace MessageCenter
{
    /// <summary>
    /// 非指定队列的消息节点（采用队列结构存储消息）
    /// </summary>
    public class MessageNode
    {
        //消息处理对象，进行消息处理操作
        private IMessageProcess _messageProcess;
        //消息对象，根据不同的订阅模型，会进行转存
        private SegMessage _segMessage;

        /// <summary>
        /// 消息处理过程对象
        /// </summary>
        public IMessageProcess MessageProcess
        {
            get { return _messageProcess; }
        }

        /// <summary>
        /// 段内部消息
        /// </summary>
        public SegMessage SegMessage
        {
            get { return _segMessage; }
        }

        /// <summary>
        /// 消息节点构造方法
        /// </summary>
        /// <param name="messageProcess">消息处理对象</param>
        /// <param name="segMsg">消息对象</param>
        public MessageNode(IMessageProcess messageProcess, SegMessage segMsg)
        {
            _messageProcess        = messageProcess;
            _segMessage = segMsg;
        }
    }

    /// <summary>
    /// 和指定线程关联的消息队列
    /// </summary>
    public class MessageQueue
    {
        /// <summary>
        /// 对象锁
        /// </summary>
        private object _Lock = new object();

        /// <summary>
        /// 消息队列
        /// </summary>
        private Queue _messageList = new Queue();

        /// <summary>
        /// Starts at zero so that GetMessage blocks until the first push; if Release would push the
        /// count past 65535 it throws, and because the node was already enqueued, it stays queued
        /// while the exception is only logged.
        /// </summary>
        private Semaphore _semaphore = new Semaphore(0, 65535);

        /// <summary>
        /// Prefix for log entries, followed by the method name passed separately.
        /// </summary>
        private string className = "MessageCenter.MessageQueue.";

        public MessageQueue()
        {
            
        }

        /// <summary>
        /// 放入消息，并提醒拿消息线程
        /// </summary>
        /// <param name="messageNode">消息节点</param>
        public void PushMessage(MessageNode messageNode)
        {
            try
            {
                //加锁
                lock (_Lock)
                {
                    //消息放入
                    _messageList.Enqueue(messageNode);
                    //唤醒拿消息的线程
                    _semaphore.Release();
                }

            }
            catch (Exception ex)
            {
                LogFileSimple.Log(className, "PushMessage", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 取得消息
        /// </summary>
        /// <param name="ntimeout">超时时间</param>
        /// <returns>消息节点对象</returns>
        public MessageNode GetMessage(int ntimeout = 65535)
        {
            // The wait result is ignored: after a timeout (default 65535 ms) the code still takes
            // the lock and checks the count.
            try
            {
                //获取到消息的时候往下走，否则在此处等待
                _semaphore.WaitOne(ntimeout);

                lock (_Lock)
                {
                    //队列取消息
                    if (_messageList.Count > 0)
                    {
                        // Only PushMessage adds items, and it adds MessageNode objects, so this
                        // cast yields the queued node.
                        var item = _messageList.Dequeue() as MessageNode;
                        return item;
                    }
                    else
                    {
                        // Reached after a timeout with an empty queue, so callers must treat null
                        // as "no message yet".
                        return null;
                    }
                }

             }
            catch (Exception ex)
            {
                LogFileSimple.Log(className, "GetMessage", ex.Message + ex.StackTrace);
                // Errors also return null, just like a timeout.
                return null;
            }


        }

        /// <summary>
        /// 消息队列的名称，所有队列是指定线的消息队列，因此队列名有特定规则有枚举类型
        /// 对应线程枚举 _every + EnumThread.XXXX  exp. EnumThread.IO-线程IO，_everyIO则是对应的队列名称
        /// </summary>
        public string QueueName { get; set; }

        /// <summary>
        /// 对应处理的线程编号，自动获取，无需设置
        /// </summary>
        public int ThreadIndex { get; set; }
    }
}
