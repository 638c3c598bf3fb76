/*
 * Event arguments carrying one boolean Result, set only through the constructor.
 */
using System;

namespace TORRADOR.ApplicationTemplate.Common.Common
{
    public class BoolEventArgs : EventArgs
    {
        public BoolEventArgs(bool result) { this.Result = result; }
        public Boolean Result { get; private set; }
    }
}
