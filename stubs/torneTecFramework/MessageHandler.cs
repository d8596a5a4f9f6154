// Stand-in for torneTec's message infrastructure (torneTec.Common.MessageHandler): only the members the add-in calls.
// A submitted message is reported as one line on standard error.
using System;
using System.Collections.Generic;
using torneTec.Common.MessageHandler.MessageService;

namespace torneTec.Common.MessageHandler
{
    public enum Severity
    {
        Information,
        Warning,
        Error
    }

    [Flags]
    public enum DialogFormat
    {
        ShowNotificationIcon = 1,
        ShowWindow = 2,
        OkButton = 4,
        Modal = 8
    }

    public abstract class BaseMessage
    {
        private readonly List<string> parameters = new List<string>();

        protected BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; private set; }
        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }

        public void AddParameter(string parameter)
        {
            parameters.Add(parameter);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} ({2}.{3}.{4}) {5} {6}", Severity, ModuleName, MainModuleNumber, SubModuleNumber,
                MessageCode, GetType().Name, string.Join(" ", parameters)).TrimEnd();
        }
    }
}

namespace torneTec.Common.MessageHandler.MessageService
{
    public interface IContext : IDisposable
    {
    }
}

namespace torneTec.Common.MessageHandler.MessageWrapper
{
    public interface IMessageWrapper : IDisposable
    {
        object Submit(BaseMessage msg);
        IContext CreateLazyContext(BaseMessage msg);
    }

    public class MessageWrapper : IMessageWrapper
    {
        public MessageWrapper(int mainModuleNumber, int subModuleNumber, string moduleName)
        {
        }

        public object Submit(BaseMessage msg)
        {
            Console.Error.WriteLine(msg);
            return null;
        }

        public IContext CreateLazyContext(BaseMessage msg)
        {
            Console.Error.WriteLine("group: " + msg);
            return new Context();
        }

        public void Dispose()
        {
        }

        private class Context : IContext
        {
            public void Dispose()
            {
                Console.Error.WriteLine("end of group");
            }
        }
    }
}
