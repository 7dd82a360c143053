using System;

namespace MasterPackager.Commons
{
    /// <summary>
    /// Reports the progress of a long task: SetMessage stores the text and hands the callback
    /// to the action given at creation.
    /// </summary>
    public class ProgressCallback
    {
        private readonly Action<ProgressCallback> action;

        public ProgressCallback(Action<ProgressCallback> action)
        {
            this.action = action;
        }

        public string Message { get; private set; }

        public void SetMessage(string message)
        {
            Message = message;
            action?.Invoke(this);
        }
    }
}
