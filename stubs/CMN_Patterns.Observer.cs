// Stand-in for the application's CMN_Patterns.Observer module (the observer pattern), which is not part of this library.
using System.Collections.Generic;

namespace CMN_Patterns.Observer
{
    /// <summary>
    /// An object that is told of the messages of the subjects it is attached to.
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Receives a message of a subject.
        /// </summary>
        /// <param name="subject">the subject that sends the message</param>
        /// <param name="message">the message id</param>
        void Update(Subject subject, int message);
    }

    /// <summary>
    /// An object that sends messages to its attached observers.
    /// </summary>
    public class Subject
    {
        private readonly List<IObserver> m_observerList = new List<IObserver>();

        /// <summary>
        /// Gets and sets whether any subject sends its messages.
        /// </summary>
        public static bool AllowNotify { get; set; } = true;

        /// <summary>
        /// Attaches an observer.
        /// </summary>
        public void Attach(IObserver observer)
        {
            m_observerList.Add(observer);
        }

        /// <summary>
        /// Detaches an observer.
        /// </summary>
        public void Detach(IObserver observer)
        {
            m_observerList.Remove(observer);
        }

        /// <summary>
        /// Sends a message to every attached observer while AllowNotify is true.
        /// </summary>
        /// <param name="message">the message id</param>
        public void Notify(int message)
        {
            if (!AllowNotify)
            {
                return;
            }
            foreach (IObserver observer in m_observerList.ToArray())
            {
                observer.Update(this, message);
            }
        }
    }
}
