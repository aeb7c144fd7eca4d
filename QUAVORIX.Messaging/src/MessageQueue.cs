/*
 * Keeps messages in a list sorted by priority, highest first, so the front element is always the
 * next one to hand out. Enqueue stamps each message with a running sequence number and inserts it
 * at its sorted place, while Dequeue and Peek read from index zero. Remove and DeleteMessage take
 * messages out by body or identifier without changing the order of the rest. Every access to the
 * list goes through a lock on the list itself, so callers on different threads share it.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.Messaging
{
    public class QMessage : IComparable
    {
        public int Sequence;
        public int Priority;
        public const int LowestPriority = 0;
        public const int HighestPriority = 10;

        public string Identifier;       // Domain + Printer + SeqNr
        public string Body;


        public QMessage()
        {
            Priority = LowestPriority; // 0 is lowest priority
            Body = "";
            Sequence = 0;
        }

        public QMessage(int priority, string body, string identifier)
        {
            Priority = priority;
            Identifier = identifier;
            Body = body;
            Sequence = 0;
        }

        /// <summary>
        /// Higher Priority sorts first, and ties fall back to Sequence; for example this=8 and o=2
        /// gives 2-8=-6, so this comes first, while equal priorities with sequences 3 and 7 give
        /// 3-7=-4, so the earlier one comes first.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            QMessage o = (QMessage)obj;
            var priority = o.Priority - this.Priority;
            if (priority == 0)
            {
                return this.Sequence - o.Sequence;
            }
            else
            {
                return priority;
            }
        }
    }

    //*********************************************************************
    /// <summary>
    /// MessageQueue
    /// </summary>
    public class MessageQueue
    {
        private readonly List<QMessage> queueElements; // has a Count property
        /// <summary>
        /// Only read and incremented inside the lock, so each enqueued message gets a distinct
        /// number.
        /// </summary>
        private int SequenceCounter;


        public MessageQueue()
        {
            queueElements = new List<QMessage>();
            SequenceCounter = 0;
        }

        /// <summary>
        /// Add to Queue
        /// </summary>
        /// <param name="message"></param>
        public void Enqueue(QMessage message)
        {
            lock (queueElements)
            {
                // Because each sequence is distinct, no two queued messages compare equal, so
                // BinarySearch always returns a negative value whose complement is the insertion
                // index.
                message.Sequence = SequenceCounter++;
                // The message is inserted at its sorted place, so Dequeue returns the highest
                // Priority first and, for equal Priority, messages in the order they were added.
                queueElements.Insert(~queueElements.BinarySearch(message), message);
            }
        }

        /// <summary>
        /// Remove a message from the queue, and return it
        /// </summary>
        /// <returns></returns>
        public QMessage Dequeue()
        {
            lock (queueElements)
            {
                // Peek takes the same lock again, which Monitor allows on the same thread; on an
                // empty queue the list indexer throws before RemoveAt runs.
                QMessage retVal = Peek();
                queueElements.RemoveAt(0);
                return retVal;
            }
        }

        public void Remove(string body)
        {
            lock (queueElements)
            {
                // Stops after the first message whose Body matches, so duplicates stay queued.
                for (int i = 0; i < queueElements.Count; i++)
                {
                    if (queueElements[i].Body == body)
                    {
                        queueElements.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Look at a message without dequeuing it
        /// </summary>
        /// <returns></returns>
        public QMessage Peek()
        {
            lock (queueElements)
            {
                return queueElements[0];
            }
        }

        public int Count
        {
            get
            {
                lock (queueElements)
                {
                    return queueElements.Count;
                }
            }
        }

        /// <summary>
        /// Index zero is the message Dequeue would return next.
        /// </summary>
        public QMessage this[int i]
        {
            get
            {
                lock (queueElements)
                {
                    return queueElements[i];
                }
            }
        }

        public void DeleteMessage(string identifier)
        {
            lock (queueElements)
            {
                // Iterates backwards so RemoveAt shifts only already visited items, letting every
                // message with a matching identifier be removed.
                for (int i = queueElements.Count - 1; i >= 0; i--)
                {
                    if (queueElements[i].Identifier == identifier)
                    {
                        queueElements.RemoveAt(i);
                    }
                }
            }
        }
    }
}
