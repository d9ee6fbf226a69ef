/*
 * Carries a Trans2Quik status code to ConnectionStatusChanged handlers.
 */
using System;

namespace Scalper
{
    public class QuikStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Either a code from the status callback, or QUIK_CONNECTED once TryConnect has started
        /// the subscriptions.
        /// </summary>
        public Trans2QuikAPI.Trans2Quik.Result Status;
        public QuikStatusEventArgs(Trans2QuikAPI.Trans2Quik.Result s)
        {
            Status = s;
        }
    }
}
