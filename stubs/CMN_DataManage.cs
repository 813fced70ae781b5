// Stand-in for the application's CMN_DataManage module (the base of every data manage), which is not part of this library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CMN_Patterns.Observer;

namespace CMN_DataManage
{
    /// <summary>
    /// An item that a data manage holds.
    /// </summary>
    public interface IDataItem
    {
        /// <summary>
        /// Gets the unique id of the item.
        /// </summary>
        string UID { get; }

        /// <summary>
        /// Gets and sets the name of the item.
        /// </summary>
        string Name { get; set; }
    }

    /// <summary>
    /// The base class of the items: a new unique id and a name.
    /// </summary>
    [Serializable]
    public abstract class DataItem : IDataItem
    {
        /// <summary>
        /// Gets the unique id of the item.
        /// </summary>
        public string UID { get; protected set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Gets and sets the name of the item.
        /// </summary>
        public string Name { get; set; } = String.Empty;
    }

    /// <summary>
    /// A manage of a list of items, a subject of its own and an observer of other manages.
    /// </summary>
    /// <typeparam name="T">the item type</typeparam>
    public interface IDataManage<T> : IObserver where T : class, IDataItem
    {
        /// <summary>
        /// Raised whenever Current is set, so that a view refreshes.
        /// </summary>
        event EventHandler DataStatusChangeEvent;

        /// <summary>
        /// Gets and sets the current item.
        /// </summary>
        T Current { get; set; }

        void Add(T item);

        void AddWithoutNotify(T item);

        T Find(string uid);

        List<T> CopyDataList();

        void DeleteAll();

        void Serialize(IFormatter formatter, Stream stream);

        void Deserialize(IFormatter formatter, Stream stream);

        void Attach(IObserver observer);

        void Detach(IObserver observer);

        void Notify(int message);
    }

    /// <summary>
    /// The base class of every data manage.
    /// </summary>
    /// <typeparam name="T">the item type</typeparam>
    public class DataManage<T> : Subject, IDataManage<T> where T : class, IDataItem
    {
        /// <summary>
        /// The message that Add sends.
        /// </summary>
        public const int NADD = 0;

        private List<T> m_dataList = new List<T>();

        private T m_current;

        /// <summary>
        /// Raised whenever Current is set, so that a view refreshes.
        /// </summary>
        public event EventHandler DataStatusChangeEvent;

        /// <summary>
        /// Gets and sets the current item; setting it, even to the same item, raises DataStatusChangeEvent.
        /// </summary>
        public T Current
        {
            get { return m_current; }
            set
            {
                m_current = value;
                DataStatusChangeEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds an item and notifies the observers.
        /// </summary>
        public void Add(T item)
        {
            m_dataList.Add(item);
            Notify(NADD);
        }

        /// <summary>
        /// Adds an item without notifying the observers.
        /// </summary>
        public void AddWithoutNotify(T item)
        {
            m_dataList.Add(item);
        }

        /// <summary>
        /// Finds the item with the unique id, or null.
        /// </summary>
        public T Find(string uid)
        {
            return m_dataList.Find(item => item.UID == uid);
        }

        /// <summary>
        /// Gets a new list of the items.
        /// </summary>
        public List<T> CopyDataList()
        {
            return new List<T>(m_dataList);
        }

        /// <summary>
        /// Removes every item.
        /// </summary>
        public void DeleteAll()
        {
            m_dataList.Clear();
            m_current = null;
        }

        /// <summary>
        /// Writes the data version, then the items.
        /// </summary>
        public void Serialize(IFormatter formatter, Stream stream)
        {
            formatter.Serialize(stream, 1);
            formatter.Serialize(stream, m_dataList);
        }

        /// <summary>
        /// Reads the data version, then the items in place of the held ones.
        /// </summary>
        public void Deserialize(IFormatter formatter, Stream stream)
        {
            int version = (int)formatter.Deserialize(stream);
            switch (version)
            {
                case 1:
                    m_dataList = (List<T>)formatter.Deserialize(stream);
                    break;
                default:
                    throw new SerializationException("Unreadable data version.");
            }
        }

        /// <summary>
        /// Receives a message of an observed manage; how a module reacts belongs to the application.
        /// </summary>
        public void Update(Subject subject, int message)
        {
        }
    }
}
