using System;
using System.Collections.Generic;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageService;
using System.Runtime.Serialization.Formatters.Binary;
using torneTec.Common.MessageHandler.MessageWrapper;
using System.Collections;

namespace torneTec.LibraryBrowser.Messages
{
    /// <summary>
    /// This class should be the only point of contact for
    /// accessing the Message infrastructure from a particular module.
    /// </summary>
    /// 
    public class MessageManager : IDisposable
    {
        /// <summary>
        /// Name of the module. This is a must to be filled in
        /// by any module using the Message Infrastructure
        /// </summary>
        private const string m_ModuleName = "MotionDeskLibraryBrowser";
        /// <summary>
        /// Main module number of the module.
        /// </summary>
        private const int m_MainModuleNumber = 31;
        /// <summary>
        /// Submodule number of the module.
        /// </summary>
        private const int m_SubModuleNumber = 3;
        private static MessageManager instance;
        private IMessageWrapper m_messageWrapper;
        /// <summary>
        /// Groups close in reverse order of opening, since CloseLastMessageGroup pops the newest
        /// context.
        /// </summary>
        private Stack<IContext> m_contextCollection = new Stack<IContext>();
        private MessageManager()
        {
            // The module name and the main and submodule numbers 31 and 3 identify this module to
            // the message infrastructure.
            m_messageWrapper = new MessageWrapper(m_MainModuleNumber, m_SubModuleNumber, m_ModuleName);
        }
        /// <summary>
        /// Singleton Instance.
        /// This is a singleton and this property should be used by 
        /// all classes to access thee Message Infrastructure
        /// </summary>
        public static MessageManager Instance
        {
            get
            {
                // The instance is built on first access; Dispose does not reset it, so later calls
                // return the same object.
                if (instance == null)
                    instance = new MessageManager();

                return instance;
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Implements the IDisposable interface.
        /// This method should be called on application
        /// exit to unregister the instance with the
        /// Message infrastructure
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// Virtual Dispose method called by Dispose.
        /// </summary>
        /// <param name="disposeManagedResources"></param>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (m_messageWrapper != null)
            {
                m_messageWrapper.Dispose();
            }

            // A Stack enumerates newest first, so remaining groups are disposed in the same order
            // repeated CloseLastMessageGroup calls would use.
            if (m_contextCollection.Count > 0)
            {
                foreach (IContext ctx in m_contextCollection)
                {
                    ctx.Dispose();
                }

                m_contextCollection.Clear();
            }
        }
        #region Public Methods
        /// <summary>
        /// Public API to send the Message.
        /// </summary>
        /// <param name="msg">BaseMessage object to be sent</param>
        /// <returns>object</returns>
        public object Submit(BaseMessage msg)
        {
            return this.SubmitInternal(msg);
        }

        /// <summary>
        /// This method creates a message group for contained action details.
        /// </summary>
        /// <param name="msg">BaseMessage object</param>
        public void OpenMessageGroup(BaseMessage msg)
        {
            if (m_messageWrapper != null)
            {
                // Without a wrapper nothing is pushed, so a later CloseLastMessageGroup finds no
                // group and does nothing.
                m_contextCollection.Push(m_messageWrapper.CreateLazyContext(msg));
            }
        }

        /// <summary>
        /// This method closes the last open message context group.
        /// </summary>
        public void CloseLastMessageGroup()
        {
            // Closing when no group is open is a no-op rather than an error.
            if (m_contextCollection.Count > 0)
            {
                IContext ctx = m_contextCollection.Pop();
                ctx.Dispose();
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Private method called from the public API to do the actual
        /// submit to the message infrastructure.
        /// </summary>
        /// <param name="msg">BaseMessage object to be sent</param>
        /// <returns>object</returns>
        private object SubmitInternal(BaseMessage msg)
        {
            // Callers get null whenever there is no wrapper, as well as whatever null the wrapper
            // itself returns.
            object ret = null;
            if (m_messageWrapper != null)
            {
                ret = m_messageWrapper.Submit(msg);
            }
            return ret;
        }
        #endregion
    }
}
